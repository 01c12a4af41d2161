/*
 * Drives the player each frame: apple counter text, animator colour, a running clock, pause on
 * Escape, A/D walking and jumping, and gravity flips on S. A flip takes two steps: gravitySwitch
 * stops the player and stamps fliptime, then Update turns off both tile colliders until 0.2 s have
 * passed, turns the new colour's collider back on and negates gravityScale. When the big switch is
 * on, the body spins and the credits camera is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class movement : MonoBehaviour
{
    public Animator anim;
    public float speed = 6f;
    public Rigidbody2D rb;
    /// <summary>
    /// Sets the jump direction, +6 when true and -6 when false, and is toggled together with a
    /// flip.
    /// </summary>
    public bool isWhite = true;
    public switch1 bigSwitch;
    public bool HasTrophy;
    public bool creditsCamOn = false;
    public GameObject creditsCam;

    public bool canJump = true;
    public GameObject whiteCheck;
    public GameObject blackCheck;

    public check blackCheckSCR;
    public check whiteCheckSCR;

    public key key = null;
    public bool hasKey1;


    public GameObject black;
    public GameObject white;

    public Collider2D blackTiles;
    public Collider2D whiteTiles;

    /// <summary>
    /// Seconds of scaled time; it stops growing while paused because deltaTime is 0 at timeScale 0.
    /// </summary>
    public float time;
    
    public bool isFlipping = false;

    public float fliptime;



    public int pnapples;
    public Text text;


    public GameObject PauseMenu;

    public bool isPause = false;

    void Start()
    {

        blackCheckSCR = blackCheck.GetComponent<check>();
        whiteCheckSCR = whiteCheck.GetComponent<check>();

        // Time.timeScale is global and survives a scene reload, so this undoes a pause that was
        // still in effect before a restart.
        Time.timeScale = 1f;


    }

    // Update is called once per frame
    void Update()
    {


        // Checked every frame with no reset here, so once the switch is on, torque keeps being
        // added and the credits camera stays enabled.
        if (bigSwitch.bigSwitchOn == true){
            rb.freezeRotation = false;
            rb.AddTorque(4f);
            creditsCamOn = true;
        }


        if (creditsCamOn == true){
            creditsCam.GetComponent<Camera>().enabled = true;
        }



        text.text = pnapples.ToString();

        anim.SetBool("isWhiteAnim", isWhite);



        time = time + Time.deltaTime;

        if (Input.GetKeyDown("escape"))
        {
            isPause = !isPause;

            if (isPause == true)
            {
                Time.timeScale = 0;
                PauseMenu.SetActive(true);

            }

            if (isPause == false)
            {
                Time.timeScale = 1;
                PauseMenu.SetActive(false);

            }
        }

        

        

        if (isFlipping == false)
        { 
            if (Input.GetKey("a")){
                rb.velocity = new Vector3 (-speed, rb.velocity.y);
            }

            if (Input.GetKey("d")){
                rb.velocity = new Vector3 (speed , rb.velocity.y);
            }

            // With neither key held the horizontal velocity is zeroed; with both held, D wins
            // because it is applied last.
            if (Input.GetKey("d") == false && Input.GetKey("a") == false){
                rb.velocity= new Vector3 (0, rb.velocity.y);
            }


            if (Input.GetKeyDown("space") && canJump == true)
            {
                if (isWhite == true)
                {
                    rb.velocity = new Vector3(rb.velocity.x, 6);
                }

                else if (isWhite == false)
                {
                    rb.velocity = new Vector3(rb.velocity.x, -6);
                }
            }

        }
        

        if (Input.GetKeyDown("s"))
        {
            if (blackCheckSCR.isTouchingColour || whiteCheckSCR.isTouchingColour)
            {
                // A flip needs the sensor on the current floor side: a white player needs
                // whiteCheck on a colour tile, a black player needs blackCheck.
                if ((!isWhite && blackCheckSCR.isTouchingColour) || (isWhite && whiteCheckSCR.isTouchingColour)){
                    isWhite = !isWhite;
                    gravitySwitch();
                }

            }
            
        }

        if (isFlipping == true)
        {
            // With fliptime 3.0, both colliders stay off until time reaches 3.2, so the player can
            // pass through tiles while turning over.
            blackTiles.enabled = false;
            whiteTiles.enabled = false;
            if (time - fliptime >= 0.2f){


                if (isWhite == true){
                whiteTiles.enabled = true;
                }

                if (isWhite == false){
                blackTiles.enabled = true;
                }

                rb.gravityScale = -(rb.gravityScale);
                fliptime = time + 1;
                isFlipping = false;
            }
        }

        



    }

    /// <summary>
    /// Starts a flip that Update completes later; callers toggle isWhite first so that the right
    /// collider returns.
    /// </summary>
    public void gravitySwitch()
    {
        rb.velocity = new Vector3(0, 0);
        isFlipping = true;
        fliptime = time;
    }


}
