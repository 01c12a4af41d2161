/*
 * A lever that the player works with E while Square is inside its trigger. The circle sprite's
 * colour stores the state: when it is green, the receiver and blocks are active, and each press
 * swaps to red and hides them, or back again. With bigSwitch set, a press also latches
 * bigSwitchOn, which movement polls to start its spin and credits camera, and shows Credits.
 */
using UnityEngine;

public class switch1 : MonoBehaviour
{
    public GameObject reciever;
    public GameObject blocks;
    public GameObject circle;
    public bool bigSwitch;
    public bool bigSwitchOn = false;


    public bool colliding;

    public GameObject Credits;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (colliding == true && Input.GetKeyDown("e"))
        {
            if (bigSwitch == true){
                bigSwitchOn = true;
                Credits.SetActive(true);
            }



            // Colours are compared exactly, so a circle that starts in any colour other than pure
            // green or red never toggles.
            if (circle.GetComponent<SpriteRenderer>().color == Color.green){
               
                reciever.SetActive(false);
                blocks.SetActive(false);
                circle.GetComponent<SpriteRenderer>().color = Color.red;
            }

            else if (circle.GetComponent<SpriteRenderer>().color == Color.red){
               
                reciever.SetActive(true);
                blocks.SetActive(true);
                circle.GetComponent<SpriteRenderer>().color = Color.green;
            }



            
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Square"){
            colliding = true;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Square"){
            colliding = false;
        }
    }

    

}
