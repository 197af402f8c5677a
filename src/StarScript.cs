/*
 * Collects a star when a ball touches it: the itwana component, pointed in Start at GameManager's
 * StarCollectPosition, is switched on, the animator, collider and first child are turned off, and
 * iTween shrinks the star over 10 seconds. Once it comes within 0.1 units of that position, Update
 * asks GameManager to show the star and destroys it.
 */
using UnityEngine;

public class StarScript : MonoBehaviour
{
	GameObject WorldObject;
	RectTransform UI_Element;
	public Camera MyCamera;
	Vector2 temp;

	bool moveFlag;
	GameObject starimage;
	float starScaleStep;
	void Start()
	{
		moveFlag = false;
		MyCamera = Camera.main;

		starScaleStep = 1;

		gameObject.GetComponent<itwana>().Location = GameManager.instance.StarCollectPosition.gameObject;

	}

	// Update is called once per frame
	void Update()
	{
		// moveFlag keeps a star that already sits near the collect point from counting before a
		// ball has hit it.
		if (moveFlag && Vector3.Distance(transform.position, GameManager.instance.StarCollectPosition.transform.position) < 0.1f)
		{
			GameManager.instance.ShowStar();
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("BallObject"))
		{
			moveFlag = true;
			gameObject.GetComponent<itwana>().enabled = true;
			gameObject.GetComponent<Animator>().enabled = false;
			// Disabling the collider stops a second ball from starting the collection again.
			GetComponent<CircleCollider2D>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 10));
		}
	}

}
