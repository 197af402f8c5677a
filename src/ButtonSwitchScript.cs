/*
 * Drives switches that a ball, rolling rock, box or basket presses: a press can reverse a spinning
 * rotator, fire Animator triggers on platforms and springs, swap between pressed and original
 * sprites, or turn off the switch's collider. The switch's own tag and inspector fields pick the
 * behaviour. Two statics are shared by every switch: FlipFlag, whether some switch shows its
 * pressed sprite, and SwitchCount, how many baskets rest on basket switches.
 */
using UnityEngine;


public class ButtonSwitchScript : MonoBehaviour {
    /// <summary>
    /// Start does not reset this count, unlike FlipFlag; it goes up on each basket entry and down
    /// on each basket exit.
    /// </summary>
    public static int SwitchCount;
    public bool SpriteFlag;
    public bool ColliderOff;
    public bool BasketPressSwitch;
    public Animator BasketPlane;
    public bool BoxSwitch;
    public bool BallSwitch;
    public bool RollerRockSwitch;
    public Sprite PressedState, OriginalState;
    /// <summary>
    /// Shared by all instances and reset in every switch's Start, so a press on one switch decides
    /// whether the next ball press on another shows pressed or original.
    /// </summary>
    static bool FlipFlag;
    bool toggleSprite;
    public GameObject Switch;

    public Animator Plane;
    public Animator SpringRotater;

    int direction;
    public GameObject ClockWiseRotator, AntiClockwiseRevolver;
    public Animator p1, p2;
    static int Check1;
    // Use this for initialization
    void Start () {
        FlipFlag = false;
        if (ClockWiseRotator)
        {
            // -1 turns clockwise about z and 1 anticlockwise; a ClockWiseRotator takes precedence
            // if both are set.
            direction = -1;
        }
        else if (AntiClockwiseRevolver)
        {
            direction = 1;
        }
       Check1 = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (ClockWiseRotator)
        {
            print("revolving");
            // At 120 degrees per second, scaled by frame time, one full turn takes 3 seconds.
            ClockWiseRotator.transform.Rotate(new Vector3(0, 0, 1) * direction * (120 * Time.deltaTime));
        }

        else if(AntiClockwiseRevolver)
        {
            AntiClockwiseRevolver.transform.Rotate(new Vector3(0, 0, 1) * direction * (120 * Time.deltaTime));
        }
        
    }


    void OnTriggerEnter2D(Collider2D other)
    {
       print("trigger mein aye");
        if (other.CompareTag("BallObject"))
        {
            SoundScript.instance.SwitchPlaySound();
            // This is an else-if chain, so only the first assigned of rotator, Plane and
            // SpringRotater reacts to a ball.
            if(ClockWiseRotator || AntiClockwiseRevolver)
            {
               print("change rotation");
                direction = direction * -1;
            }

            else if (Plane)
            {
                Plane.SetTrigger("movePlane");
            }

            else if (SpringRotater)
            {
                SpringRotater.SetTrigger("rotateSpring");
            }

            print("Sprite Flag = " + SpriteFlag);

            if (this.CompareTag("level16switch"))
            {
                // A level16switch alternates sprites on every ball hit, tracked per switch by
                // toggleSprite instead of the shared FlipFlag.
                if (!toggleSprite)
                {
                    print("leveeeeeeeeeeeeel");
                    this.GetComponent<SpriteRenderer>().sprite = PressedState;
                    toggleSprite = true;
                }
                else
                {
                    this.GetComponent<SpriteRenderer>().sprite = OriginalState;
                    toggleSprite = false;
                }

                if (ColliderOff)
                {
                    transform.GetComponent<BoxCollider2D>().enabled = false;
                }

            }
            else if (PressedState && !FlipFlag && !this.CompareTag("keepOnPress"))
            {

                // With the shared FlipFlag clear, the first ball press shows the pressed sprite
                // and sets it; the next ball press on any switch with an OriginalState shows that
                // sprite and clears it. SpriteFlag blocks both sprite changes.
                if (!SpriteFlag)
                {
                    print("BUTTON PRESS HUWA");
                    this.GetComponent<SpriteRenderer>().sprite = PressedState;
                    FlipFlag = true;
                }

            }
            else if (OriginalState && FlipFlag && !this.CompareTag("keepOnPress") && !SpriteFlag)
            {
                this.GetComponent<SpriteRenderer>().sprite = OriginalState;
                FlipFlag = false;
            }

            if (this.CompareTag("PressOnce"))
            {
                transform.GetComponent<BoxCollider2D>().enabled = false;
            }


            if(this.gameObject.tag == "keepOnPress")
            {
                this.GetComponent<SpriteRenderer>().sprite = PressedState;
            }

        }
        

           print(other.tag);
        // A rolling rock on a keepOnPress switch shows the pressed sprite and moves Plane.
        if (this.gameObject.tag == "keepOnPress" && other.gameObject.tag == "RollerRock")
        {
            SoundScript.instance.SwitchPlaySound();
            print("press state hona chahiye");
            print(other.tag);
            
            if (!SpriteFlag)
            {
                this.GetComponent<SpriteRenderer>().sprite = PressedState;
            }
            if (Plane)
            {
                Plane.SetTrigger("movePlane");
            }

            // FlipFlag is set by a box press on a switch with both p1 and p2, so after that a rock
            // press on such a switch turns its collider off and it can no longer be pressed.
            if (FlipFlag && p1 && p2)
            {
                print("falsifying the collider trigger");
                this.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        if (this.gameObject.tag == "keepOnPress" && other.gameObject.tag == "Box")
        {
            SoundScript.instance.SwitchPlaySound();
            if (p1 && p2)
            {
                FlipFlag = true;
            }

            print("press state hona chahiye");
            print(other.tag);
            if (!SpriteFlag)
            {
                this.GetComponent<SpriteRenderer>().sprite = PressedState;
            }
            // A BoxSwitch only moves Plane; otherwise the box closes Plane and moves p1 and p2
            // together.
            if (BoxSwitch)
            {
                if (Plane)
                {
                    Plane.SetTrigger("movePlane");
                }
            }
            else
            {

                print("ye hona chahiye");
                if (Plane)
                {
                    Plane.SetTrigger("closePlane");
                }

                if (p1)
                {
                    p1.SetTrigger("movePlane");
                }

                if (p2)
                {
                    p2.SetTrigger("movePlane");
                }
            }


           
            
        }


        if (BasketPressSwitch)
        {
            SoundScript.instance.SwitchPlaySound();
            if (other.CompareTag("Basket"))
            {

                // The count is compared before it is incremented, so the plane moves when the
                // third basket enters: entries seeing 0 and 1 do nothing, and the entry seeing 2
                // fires movePlane and leaves the count at 3.
                if (SwitchCount == 2)
                {
                    if (BasketPlane)
                    {
                        print("count" + SwitchCount);
                        BasketPlane.SetTrigger("movePlane");
                    }
                }

                SwitchCount++;
                    
             }
        }


    }

    void OnTriggerExit2D(Collider2D other)
    {

        // Any collider leaving a keepOnPress switch restores the original sprite, unless
        // SpriteFlag is set, and closes Plane, so the switch stays pressed only while something
        // rests on it.
        if (this.CompareTag("keepOnPress"))
        {
            if(!SpriteFlag)
            {
                this.GetComponent<SpriteRenderer>().sprite = OriginalState;
            }
            
            if (Plane)
            {
                SoundScript.instance.SwitchPlaySound();
                Plane.SetTrigger("closePlane");
                
            }
        }
        if (BasketPressSwitch && other.CompareTag("Basket"))
        {
            // The count goes down when a basket leaves, as it goes up when one enters.
            SwitchCount--;
        }
    }



}
