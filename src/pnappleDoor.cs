/*
 * Gates a DOOR on the same object by apple count. When Square enters, a prompt shows the number
 * needed. If enough apples are held, this hides the prompt and sets doorOpened, canEnter and the
 * door prompt, so DOOR's Update then handles the E press.
 */
using UnityEngine;
using UnityEngine.UI;

public class pnappleDoor : MonoBehaviour
{
    public GameObject pnappleUI;
    public int pnapplesNeeded;
    public Text text;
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
            pnappleUI.SetActive(true);
            text.text = pnapplesNeeded.ToString();

            // Compared with >=, so 5 apples open a door needing 3, and no apples are taken away.
            if (other.gameObject.GetComponent<movement>().pnapples >= pnapplesNeeded){
                pnappleUI.SetActive(false);
                GetComponent<DOOR>().doorOpened= true;
                 GetComponent<DOOR>().canEnter= true;
                GetComponent<DOOR>().doorUI.SetActive(true);

            }

        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Square"){
            pnappleUI.SetActive(false);
        }
    }
}
