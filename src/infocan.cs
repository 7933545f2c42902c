/*
 * Switches which of two canvases takes clicks: setInteractive swaps which raycaster, this one or
 * Other's, is on, while hide gives input back to Other and plays the hide animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class infocan : MonoBehaviour {
    public Canvas Other;

	public void hide()
    {
        Other.gameObject.GetComponent<GraphicRaycaster>().enabled = true;
        this.GetComponent<Animator>().SetTrigger("hide");
    }
    public void setInteractive()
    {
        if (this.GetComponent<GraphicRaycaster>().enabled)
        {
            Other.gameObject.GetComponent<GraphicRaycaster>().enabled = true;
            this.GetComponent<GraphicRaycaster>().enabled = false;
        }
        else
        {
            Other.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
            this.GetComponent<GraphicRaycaster>().enabled = true;
        }
    }

}
