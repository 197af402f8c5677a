// Replacement for the itwana mover that StarScript uses (no registry serves it): once enabled, it
// moves its object toward Location's position at a steady speed and stops there exactly.
using UnityEngine;

public class itwana : MonoBehaviour
{
	public GameObject Location;

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, Location.transform.position, 10f * Time.deltaTime);
	}
}
