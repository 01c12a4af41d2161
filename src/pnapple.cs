using UnityEngine;

public class pnapple : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Adds one fruit to the player's count and removes this pickup, so each fruit counts only
    /// once.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Square"){
            other.gameObject.GetComponent<movement>().pnapples = other.gameObject.GetComponent<movement>().pnapples +1;
            Destroy(this.gameObject);
        }

    }


}
