/*
 * Acts as one jump and flip sensor of the player. While overlapping triggers it sets the linked
 * movement's canJump and records in isTouchingColour whether it rests on a tile named "white" or
 * "black". When S is pressed, movement reads this flag from both its sensors.
 */
using UnityEngine;

public class check : MonoBehaviour
{
    public bool isTouchingColour;

    public movement movement;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name == "grey"){
            movement.canJump = true;
        }

        // Children of "rooms" or "Grid" count as plain ground that allows a jump but no flip; the
        // colour check below runs afterwards, so a white or black tile under such a parent still
        // ends with isTouchingColour true.
        if (other.gameObject.transform.parent != null){
            if (other.gameObject.transform.parent.name == "rooms" || other.gameObject.transform.parent.name == "Grid"){
                movement.canJump = true;
                isTouchingColour = false;
            }
        }

        if (other.gameObject.name == "white" || other.gameObject.name == "black"){
            movement.canJump = true;
            isTouchingColour = true;
        }
    }


    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "white" || other.gameObject.name == "black"){
            isTouchingColour = false;
        }

        // Only leaving this ground clears canJump; leaving grey or a colour tile leaves it true.
        if (other.gameObject.transform.parent != null){
            if (other.gameObject.transform.parent.name == "rooms" || other.gameObject.transform.parent.name == "Grid"){
                movement.canJump = false;
            }
        }
    }
}
