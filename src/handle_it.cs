using UnityEngine;

/// <summary>
/// Starts the door's open animation after the DOOR on the same object opens; never closes it again.
/// </summary>
public class handle_it : MonoBehaviour
{
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<DOOR>().doorOpened == true){
            anim.SetBool("isOpen", true);
        }
    }
}
