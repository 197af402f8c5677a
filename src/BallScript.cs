/*
 * Runs one ball's lifetime and its trigger reactions: it schedules its own destruction 40 seconds
 * after spawning or after leaving any trigger. Each tagged trigger it enters can add score, play a
 * sound, push it, end the level on a goal or destroy it. A "CancelDestroyBall" zone cancels the
 * pending timer and sets bucketflag, which from then on keeps "sharp" objects from bursting it.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{
    /// <summary>
    /// When set, neither Start nor OnTriggerExit2D schedules the 40-second destruction.
    /// </summary>
    public bool DontDestroyFlag;
    private ParticleSystem PopParticles;

    private bool bucketflag;
    public bool BallShootFlag;
    // Use this for initialization
    void Start()
    {
        BallShootFlag = false;
        if (!DontDestroyFlag)
        {
            Invoke("DestroyBall", 40);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    void DestroyBall()
    {
        print("Object destroyed");

        Destroy(this.gameObject);
    }
    void CancelDestroy()
    {

        print("invoke Cancelled for ball ====== " + this.name);
        // CancelInvoke stops every pending DestroyBall call, including ones queued by repeated
        // trigger exits; a delayed Destroy from QuickDestroy is not an Invoke and still happens.
        CancelInvoke("DestroyBall");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The tag checks are separate ifs rather than an else chain; since a collider has one tag,
        // one block runs per contact.
        if(other.CompareTag("star"))
        {
            GameManager.score++;
            SoundScript.instance.StarCollectPlaySound();
        }
        if (other.CompareTag("CancelDestroyBall"))
        {

            CancelDestroy();
            bucketflag = true;
            print("cancelling destroy " + bucketflag);

        }
        if(other.CompareTag("QuickDestroy"))
        {

            Destroy(this.gameObject, 5f);
            
        }

        if (other.CompareTag("Net"))
        {
            print("goal!!");
            other.transform.GetComponent<Animator>().SetTrigger("Goal");
            // Turning off both net colliders stops further balls from scoring the goal again.
            other.GetComponent<EdgeCollider2D>().enabled = false;
            other.GetComponent<BoxCollider2D>().enabled = false;
            GameManager.WinFlag = true;
         
            GameManager.instance.LevelCompleteInvoke();
            SoundScript.instance.DunkPlaySound();

        }


        if (other.CompareTag("TeleportIN"))
        {
            SoundScript.instance.TeleportPlaySound();
            print("stoping ball forces");
        }



        if (other.CompareTag("windBlower"))
        {
            print("Wind Blower trigger");
            // Velocity and spin are zeroed first, so the push of 900 along the blower's local
            // right axis sets the direction however the ball was moving.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            GetComponent<Rigidbody2D>().angularVelocity = 0;
            GetComponent<Rigidbody2D>().AddForce(other.transform.right * 900);
            SoundScript.instance.WindBlowerSoundEffect();

        }

        if (other.CompareTag("sharp"))
        {
            print("bucket flag ===== "+bucketflag);
            if (bucketflag == false)
            {
                
                print("Ball phat geya");
                SoundScript.instance.BallBurstSoundEffect();
                Destroy(this.gameObject);
            }
        }
        if (other.CompareTag("windblower-Right"))
        {

            print("Wind Blower trigger");
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            GetComponent<Rigidbody2D>().angularVelocity = 0;
            GetComponent<Rigidbody2D>().AddForce(other.transform.right * 900);
        }

    }
    
    public void InvokeShowStar()
    {
        GameManager.instance.ShowStar();
    }


    void OnTriggerExit2D()
    {
        if (!DontDestroyFlag)
        {
            // Each exit queues another pending call, so several may be waiting at once.
            Invoke("DestroyBall", 40);
        }
    }



}
