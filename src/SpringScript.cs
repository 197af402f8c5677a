/*
 * Swaps a spring's sprite to PressedSpring and plays the bounce sound when a ball enters its
 * trigger, and restores OriginalSpring when any object leaves it.
 */
using UnityEngine;

public class SpringScript : MonoBehaviour
{
	public Sprite PressedSpring;
	public Sprite OriginalSpring;
	public GameObject Spring;
	public GameObject TargetSpring;
	public float Speed;
	public Transform baseObj;
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("BallObject"))
		{
			GetComponent<SpriteRenderer>().sprite = PressedSpring;
			SoundScript.instance.SpringBouncePlaySound();
		}
	}
	private void OnTriggerExit2D()
	{
		GetComponent<SpriteRenderer>().sprite = OriginalSpring;
	}
}
