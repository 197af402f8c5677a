using UnityEngine;

/// <summary>
/// Aim marker. Starts at the cannon's StartPosition and, while StartMoveFlag is set, runs along the
/// trajectory preview dots one after another, then removes itself past the last one.
/// </summary>
public class AimMoveScript : MonoBehaviour
{
	public GameObject StartPos;
	public GameObject TargetToFollow;
	public int index;
	public static bool StartMoveFlag;

	float speed = 10f;

	void Update()
	{
		if (StartMoveFlag)
		{
			transform.position = Vector3.MoveTowards(transform.position, TargetToFollow.transform.position, speed * Time.deltaTime);

			if (Vector3.Distance(transform.position, TargetToFollow.transform.position) < 0.01f)
			{
				index++;
				if (index < ShooterScript.trajectoryPoints.Count)
				{
					TargetToFollow = ShooterScript.trajectoryPoints[index];
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
