using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Main menu: opens the side select, toggles the settings and about panels, and shows or resets the
/// shared match score held in Select's static fields.
/// </summary>
public class MainMenu : MonoBehaviour {
    GameObject p1;
    GameObject p2;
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
        GameObject gameObject1 = GameObject.Find("click");
        GameObject gameObject2 = GameObject.Find("endgame");
        // Panels are found while still active, then hidden. GameObject.Find does not find inactive
        // objects, so this order matters.
        p1 = GameObject.Find("Canvas/Psettings");
        p1.SetActive(false);
        p2 = GameObject.Find("Canvas/Pabout");
        p2.SetActive(false);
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
        if (!p1.activeInHierarchy)
        {
            p1.SetActive(true);
            GameObject.Find("Canvas/Psettings/scores").GetComponent<Text>().text = "蓝方 " + Select.p1score + " : " + Select.p2score + " 红方";
        }
        else
            p1.SetActive(false);
    }

    void toabout()
    {
        source.PlayOneShot(click);
        if (!p2.activeInHierarchy)
            p2.SetActive(true);
        else
            p2.SetActive(false);
    }

    /// <summary>
    /// Clears the static match score kept across scenes and refreshes the settings label straight
    /// away.
    /// </summary>
    void reloadscore()
    {
        Select.p1score = 0;
        Select.p2score = 0;
        GameObject.Find("Canvas/Psettings/scores").GetComponent<Text>().text = "蓝方 " + Select.p1score + " : " + Select.p2score + " 红方";
    }
}
