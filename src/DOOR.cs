/*
 * Opens a door when the object named "Square" enters its trigger holding a key whose keyCode
 * matches this door's, then lets E move that object to the linked door's position. Trigger enter
 * and exit set canEnter and show or hide the prompt, and Update uses canEnter up. Once doorOpened
 * is true it stays true, so later visits need no key.
 */
using UnityEngine;

public class DOOR : MonoBehaviour
{
    public bool doorOpened;
    public GameObject brotherDoor;
    public bool canEnter;
    public GameObject square;
    public Camera camera1;
    public Camera camera2;
    public int keyCode;

    public GameObject doorUI;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (canEnter && Input.GetKeyDown("e"))
        {
            square.gameObject.transform.position = brotherDoor.transform.position;
            canEnter = false;
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Square")
        {
            if (other.gameObject.GetComponent<movement>().key != null){
                if (other.gameObject.GetComponent<movement>().key.keyCode == keyCode){
                    doorOpened = true;
                }    
            }


            // doorOpened can already be true from an earlier key or from pnappleDoor on the same
            // object, so this runs even when no key matched on this entry.
            if (doorOpened){
                canEnter = true;
                doorUI.SetActive(true);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Square" && doorOpened)
        {
            canEnter = false;
            doorUI.SetActive(false);

        }
    }
}
