/*
 * Drives a settings panel that shares input with one other canvas and stores volume choices.
 * Turning raycasters on and off decides which canvas takes clicks. The sliders write their values
 * to PlayerPrefs under "music" and "audioFX" and apply them straight to the scene's audio sources,
 * and Start reads those keys back into the sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class settings : MonoBehaviour
{
    public Canvas Other;            //get other object - the options panel is switched between
    public AudioSource BGmusic;     //get background music object

    //hide the settings panel and turn the previous panel's interactivity on
    public void hide()
    {
        Other.gameObject.GetComponent<GraphicRaycaster>().enabled = true;
        GetComponent<Animator>().SetTrigger("hide");
    }

    //switch between interactions on the two panels
    public void setInteractive()
    {
        // Flips both raycasters, so exactly one of the two canvases takes input after each call.
        if (GetComponent<GraphicRaycaster>().enabled)
        {
            Other.gameObject.GetComponent<GraphicRaycaster>().enabled = true;
            GetComponent<GraphicRaycaster>().enabled = false;
        }
        else
        {
            Other.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
            GetComponent<GraphicRaycaster>().enabled = true;
        }
    }

    //udates music by setting it up in player prefs, and setting up in the background music.
    public void musicChange(Slider valueFrom)
    {
        PlayerPrefs.SetFloat("music", valueFrom.value);
        // Looks the music source up by name instead of using the BGmusic field.
        GameObject.Find("BGmusic").GetComponent<AudioSource>().volume = valueFrom.value;
    }

    //udates audio fx by setting it up in player prefs, and setting up in the canvas's audio object.
    public void audioFXChange(Slider valueFrom)
    {
        PlayerPrefs.SetFloat("audioFX", valueFrom.value);

        if (GameObject.Find("Canvas").GetComponent<AudioSource>() != null)
            GameObject.Find("Canvas").GetComponent<AudioSource>().volume = valueFrom.value;
    }

    //clears all saved user data.
    public void clearUserData()
    {
        //clear options settings
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// The scene is loaded by build index, so the build scene order decides what opens.
    /// </summary>
    public void editProfile()
    {
        //scene 1 is 'editProfile', so load it.
        SceneManager.LoadScene(1);
    }

    //sets up the sliders to what the playerprefs say, and sets up the reference for the background music object
    private void Start()
    {
        // A missing key, before any save or after clearUserData, reads as full volume, as the audio
        // sources start; read as zero, setting the sliders ran their change handlers, which muted
        // both and saved zero.
        GameObject.Find("musicSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("music", 1);
        GameObject.Find("audioSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("audioFX", 1);

        if (BGmusic == null)
        {
            BGmusic = GameObject.Find("BGmusic").GetComponent<AudioSource>();
        }
    }
}
