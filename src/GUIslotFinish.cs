/*
 * A bonus result panel that replays its animation each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIslotFinish : MonoBehaviour
{

    private void OnEnable()
    {
        animatorobj.SetTrigger("Anim");
    }

    public Animator animatorobj;
    public Text TXTbonus;

    void ObjectActive()
    {
        gameObject.SetActive(true);
    }

    void ObjectDeactive()
    {
        gameObject.SetActive(false);
        MainMenuGUI.instance.gameObject.SetActive(true);

    }
    public void ButtonOkClick()
    {


        // Closes this panel and re-enables the main menu one second after OK.
        Invoke("ObjectDeactive", 1f);
    }
}
