using UnityEngine;

public class pnappletrophy : MonoBehaviour
{
    public movement movement;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider entering, not only the player, grants the trophy and destroys this object.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        movement.HasTrophy = true;
        Destroy(gameObject);
    }

    
}
