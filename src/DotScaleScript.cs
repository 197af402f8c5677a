/*
 * Makes a sprite pulse: it drops quickly from full opacity to 0.2 alpha, then climbs back and
 * starts the next drop itself once it is fully opaque again.
 */
using UnityEngine;

public class DotScaleScript : MonoBehaviour
{
    public float seconds;
    public void Start()
    {
        // After the seconds delay this re-arms the fade every 2 seconds, but Update also starts a
        // fade each time alpha returns to 1.
        InvokeRepeating("StartFade", seconds, 2f);
    }
    bool lerpNow;
    private float FadeTime = 0.1f;
    void StartFade()
    {
        lerpNow = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (lerpNow)
        {

            Color alpha = GetComponent<SpriteRenderer>().color;

            // At 10 alpha per second the fall from 1 to 0.2 takes about 0.08 seconds; the rise, at
            // about 0.91 per second, takes about 0.88 seconds.
            alpha.a -= Time.deltaTime / FadeTime;
            GetComponent<SpriteRenderer>().color = alpha;

            if (alpha.a <= 0.2f)
            {
                
                GetComponent<SpriteRenderer>().color = new Color(1 ,1, 1, 0.2f);
                lerpNow = false;
            }
        


        }
        else if(!lerpNow)
        {
            Color alpha = GetComponent<SpriteRenderer>().color;

            alpha.a += Time.deltaTime / (FadeTime + 1f);
            GetComponent<SpriteRenderer>().color = alpha;

            if (alpha.a >= 1)
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                lerpNow = true;
            }
        }


    }
}
