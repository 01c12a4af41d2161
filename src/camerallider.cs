/*
 * Enables the Camera on this same object while the object named "Square" is inside this object's
 * 2D trigger, and disables it when Square leaves. With several of these, the active view passes
 * from one camera to another as the player crosses between their trigger areas.
 */
using UnityEngine;

public class camerallider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Square"){
            gameObject.GetComponent<Camera>().enabled = true;
            GetComponent<Camera>().enabled = true;
            GetComponent<Camera>().enabled = true;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Square"){
            gameObject.GetComponent<Camera>().enabled = false;
            GetComponent<Camera>().enabled = false;
            GetComponent<Camera>().enabled = false;
        }
    }
}
