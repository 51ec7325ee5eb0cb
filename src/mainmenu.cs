/*
 * Main menu screen that draws its buttons with immediate-mode GUI and keeps music and sound on/off
 * choices in PlayerPrefs as the strings "True" and "False". Start normalizes both preferences.
 * Update mirrors the music preference onto the menu audio object each frame and turns the back key
 * into help or quit toggles. OnGUI draws either the main buttons, the help screen or the quit
 * prompt, depending on the help and isQuit flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainmenu : MonoBehaviour
{
    public Texture ButtonBG;
    public Texture helpTexture;
    public Texture doneTexture;
    public Texture aboutFrameTexture;
    public Texture aboutTexture;
    public Texture closeAbout;
    public Texture tryTexture;
    public Texture title;
    public Texture texQuit;
    public Texture[] musicTexture;
    public Texture[] soundTexture;


    private bool aboutStatus;
    private bool helpStatus;
    private bool isQuit;
    private float aboutY;

    public GUISkin mySkin;
    public Texture music1;
    public Texture music2;
    public Texture sound1;
    public Texture sound2;
    private bool help = false;
	public AndroidJavaClass pluginClass;
	public AndroidJavaObject jObject;
    public GameObject MenuAudio;


    public void Awake()
    {

    }

    // Use this for initialization
    public void Start()
    {
        AdsManager.SharedObject().ShowBanner();
        // Any stored value other than "False", including an unset key, is written back as "True",
        // so later checks only see the two expected strings.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }
        // Time scale is reset to 1 so the menu runs at normal speed whatever value an earlier
        // scene left.
        Time.timeScale = 1;
        helpStatus = false;
        aboutStatus = false;
        isQuit = false;
        aboutY = 0;
    }


    public void Update()
    {
        // MenuAudio follows the saved preference every frame, so a toggle in OnGUI takes effect on
        // the next Update without touching the audio object directly.
        if (PlayerPrefs.GetString("MusicOn") == "True")
            MenuAudio.SetActive(true);
        else if (PlayerPrefs.GetString("MusicOn") == "False")
            MenuAudio.SetActive(false);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key shows the quit prompt, and pressing it again hides it, unless the
            // help screen is showing: then it closes help.
            if (help)
                help = false;
            else
                isQuit = !isQuit;
        }
    }


    public void OnGUI()
    {

        GUI.skin = mySkin;

        // The main buttons are hidden while help or the quit prompt is up, so only one screen
        // takes clicks at a time.
        if (!isQuit && !help)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.02f, Screen.height * 0.25f, Screen.width * 0.4f, Screen.height * 0.3f), title);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 0.1f), ButtonBG);

            // Button styles are picked by index from the skin's customStyles array, so reordering
            // that array in the skin changes which image each button shows.
            if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.65f, Screen.width * 0.3f, Screen.height * 0.35f), string.Empty, mySkin.customStyles[8]))
            {
                // A coroutine runs up to its first yield inside StartCoroutine, so the activity
                // indicator is started before LoadLevel begins loading scene 1.
                StartCoroutine(Load());
                Application.LoadLevel(1);
            }
            if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.09f, Screen.width * 0.2f, Screen.height * 0.15f), string.Empty, mySkin.customStyles[10]))
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Games%20Orbit&hl=en");

            if (GUI.Button(new Rect(Screen.width * 0.44f, Screen.height * 0.09f, Screen.width * 0.2f, Screen.height * 0.15f), string.Empty, mySkin.customStyles[2]))
                SocialNetworks.ShareURL("Horse Jungle Simulator", "https://play.google.com/store/apps/details?id=com.jalvolix.horse.jungle.simulator");

            // Square buttons use screen width for both sides; on a 1280 by 720 screen, 0.07 of the
            // width gives about a 90 pixel square.
            if (GUI.Button(new Rect(Screen.width * 0.765f, Screen.height * 0.09f, Screen.width * 0.056f, Screen.width * 0.07f), string.Empty, mySkin.customStyles[1]))
                help = true;

            // The button shows music1 while music is on and music2 while it is off; clicking flips
            // the preference and saves it at once.
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                if (GUI.Button(new Rect(Screen.width * 0.84f, Screen.height * 0.09f, Screen.width * 0.07f, Screen.width * 0.07f), music1, mySkin.customStyles[0]))
                {
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();
                }
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width * 0.84f, Screen.height * 0.09f, Screen.width * 0.07f, Screen.width * 0.07f), music2, mySkin.customStyles[0]))
                {
                    PlayerPrefs.SetString("MusicOn", "True");
                    PlayerPrefs.Save();
                }
            }

            // The sound toggle works like the music one but only writes the SoundOn preference;
            // nothing in this class reads it back except to pick the button image.
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                if (GUI.Button(new Rect(Screen.width * 0.91f, Screen.height * 0.09f, Screen.width * 0.07f, Screen.width * 0.07f), sound1, mySkin.customStyles[0]))
                {
                    PlayerPrefs.SetString("SoundOn", "False");
                    PlayerPrefs.Save();
                }
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width * 0.91f, Screen.height * 0.09f, Screen.width * 0.07f, Screen.width * 0.07f), sound2, mySkin.customStyles[0]))
                {
                    PlayerPrefs.SetString("SoundOn", "True");
                    PlayerPrefs.Save();
                }
            }
        }

        if (help)
            DisplayHelp();

        // The quit prompt can only open through the back key, because the help button is not drawn
        // while isQuit is set.
        if (isQuit)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.3f), texQuit);

            // The left button exits the application and the right one closes the prompt, the same
            // as pressing back again.
            if (GUI.Button(new Rect(Screen.width * 0.23f, Screen.height * 0.5f, Screen.width * 0.22f, Screen.height * 0.25f), string.Empty, mySkin.customStyles[3]))
                Application.Quit();
            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.5f, Screen.width * 0.22f, Screen.height * 0.25f), string.Empty, mySkin.customStyles[4]))
                isQuit = false;
        }

    }

    public void DisplayHelp()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpTexture);
        // This close button clears help just as the back key does, which brings the main buttons
        // back on the next GUI pass.
        if (GUI.Button(new Rect(Screen.width * 0.76f, 0, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, mySkin.customStyles[4]))
            help = false;
    }

    public IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        // A zero-second wait resumes on a later frame and then ends the coroutine, leaving the
        // indicator running while the scene loads.
        yield return new WaitForSeconds(0);
    }
}
