/*
 * Wires the main menu buttons: play opens the Select scene, exit quits, and the settings and about
 * buttons toggle their panels with a click sound. Both panels are found while active and then
 * hidden, since GameObject.Find skips inactive objects. The settings panel shows the series score
 * from Select's static fields, which the reset button sets to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour {
    GameObject psettings;
    GameObject pabout;
    public AudioClip click;
    public AudioSource source;
    public static bool returntomenu;
    // Use this for initialization
    void Start()
    {
        GameObject.Find("Button_Play").GetComponent<Button>().onClick.AddListener(tobegin);
        GameObject.Find("Button_Exit").GetComponent<Button>().onClick.AddListener(toexit);
        GameObject.Find("toSettings").GetComponent<Button>().onClick.AddListener(tosettings);
        GameObject.Find("toAbout").GetComponent<Button>().onClick.AddListener(toabout);
        GameObject.Find("Breloadscore").GetComponent<Button>().onClick.AddListener(reloadscore);
        psettings = GameObject.Find("Canvas/Psettings");
        psettings.SetActive(false);
        pabout = GameObject.Find("Canvas/Pabout");
        pabout.SetActive(false);
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    void tobegin()
    {
        SceneManager.LoadSceneAsync("Select");
    }

    void toexit()
    {
        Application.Quit();
    }
    void tosettings()
    {
        source.PlayOneShot(click);
        if (!psettings.activeInHierarchy)
        {
            psettings.SetActive(true);
            // Rewritten on each opening so it matches the latest games.
            GameObject.Find("Canvas/Psettings/scores").GetComponent<Text>().text = "蓝方 " + Select.p1score + " : " + Select.p2score + " 红方";
        }
        else
            psettings.SetActive(false);
    }

    void toabout()
    {
        source.PlayOneShot(click);
        if (!pabout.activeInHierarchy)
            pabout.SetActive(true);
        else
            pabout.SetActive(false);
    }

    void reloadscore()
    {
        // Only the static counters change; the label is redrawn at once to show 0 : 0.
        Select.p1score = 0;
        Select.p2score = 0;
        GameObject.Find("Canvas/Psettings/scores").GetComponent<Text>().text = "蓝方 " + Select.p1score + " : " + Select.p2score + " 红方";
    }
}
