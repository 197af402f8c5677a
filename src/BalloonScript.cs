/*
 * Bursts a balloon when it touches a "sharp" object: it plays particles and a sound, hides its own
 * and its first child's sprites, and disables and detaches the child's hinge so the joint no
 * longer holds it.
 */
using UnityEngine;

public class BalloonScript : MonoBehaviour
{

    public ParticleSystem part;

    // Use this for initialization
    void Start()
    {
        // The particles are stopped at start so they appear only on a burst.
        part.Stop();

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        print("trigger mein araha ");
        if (other.CompareTag("sharp"))
        {
            print(transform.GetComponent<HingeJoint2D>().connectedBody);
            part.Play();
            SoundScript.instance.BallBurstSoundEffect();
            this.GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(0).transform.GetComponent<HingeJoint2D>().enabled = false;
            transform.GetChild(0).transform.GetComponent<HingeJoint2D>().connectedBody = null;
        }

    }
}
