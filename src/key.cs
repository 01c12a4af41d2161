using UnityEngine;

/// <summary>
/// Once picked up, the key follows the player each frame and is destroyed when its door opens.
/// </summary>
public class key : MonoBehaviour
{
    public GameObject square;
    public movement movement = null;
    public bool willfollow;

    public GameObject door;

    public int keyCode;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (willfollow){
            gameObject.transform.position = square.transform.position;
        }

        // Destroying the key also leaves movement.key pointing at a destroyed object.
        if (door.GetComponent<DOOR>().doorOpened){
            Destroy(gameObject);
        }

    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Square")
        {
            // A new key replaces any key already held, which is dropped and can be picked up again.
            if (movement.key != null){
                movement.key.willfollow = false;
            }
            movement.key = this;
            willfollow = true;
        }
    }
}
