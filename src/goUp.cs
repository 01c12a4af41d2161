using UnityEngine;

/// <summary>
/// Sets a constant upward velocity of 1 unit per second each frame, overriding any other forces on
/// the body.
/// </summary>
public class goUp : MonoBehaviour
{
    public Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = new Vector3 (0f, 1f, 0f);
    }
}
