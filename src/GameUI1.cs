/*
 * Draws the in-game pause, game-over and mission-complete panels with immediate-mode GUI, and runs
 * the game's pause state through Time.timeScale. Other classes talk to it through static flags: it
 * reads collision.gameover, while playerauto reads IsPause and gameOver and sets missioncomplete.
 * Start must run in each freshly loaded scene to clear those statics, because static fields
 * outlive Application.LoadLevel. Each OnGUI pass picks which panels to draw from the flags, and
 * each panel's buttons either resume, reload level 1 or load level 0.
 */
using UnityEngine;

public class gameUI1 : MonoBehaviour
{
    /// <summary>
    /// Lets the end-of-run interstitial be requested once per scene load. Start sets it to true,
    /// and the game-over and mission-complete branches clear it after the first request.
    /// </summary>
    public bool isDeathAds;
    public Texture texPause;
    public Texture texGameOver;
    public Texture missionover;



    public GUISkin guiSkin;

    public Texture pause;


    private bool showLeadBolt = true;
    /// <summary>
    /// Allows an interstitial only on the first pause after the component is created; no shown code
    /// sets it back to true.
    /// </summary>
    private bool ishowadds = true;


    // Use this for initialization
    public virtual void Start()
    {
        coinCount = 0;
        limitedCoin = false;

        // Statics keep their values across LoadLevel, so a restart from a paused or finished run
        // would otherwise begin paused or show the old panel. timeScale is reset because every
        // panel leaves it at 0.
        IsPause = false;
        missioncomplete = false;
        gameOver = false;
        Time.timeScale = 1;
        isDeathAds = true;
        AdsManager.SharedObject().ShowBanner();
        
        
    }

    [System.NonSerialized]
    static public bool IsPause = false;
    [System.NonSerialized]
    static public bool gameOver;
    private int coinCount;
    private bool limitedCoin;

    public virtual void OnGUI()
    {
        GUI.skin = guiSkin;

        // Rects are fractions of the screen, so the layout scales with resolution. On 1920x1080
        // the pause button sits at x 1766.4, y 21.6, with a size of 134.4 by 97.2.
        if (!collision.gameover && !IsPause && !missioncomplete)
            if (GUI.Button(new Rect(Screen.width * 0.92f, Screen.height * 0.02f, Screen.width * 0.07f, Screen.height * 0.09f), pause, guiSkin.customStyles[0]))
            {
                // The platform test keeps the ad out of Windows editor play sessions.
                if (Application.platform != RuntimePlatform.WindowsEditor && ishowadds)
                {
                    AdsManager.SharedObject().ShowAdmobInterstitial();
                    ishowadds = false;
                }

                IsPause = true;
                Time.timeScale = 0;
                // AudioListener.volume is global and persists across LoadLevel. The resume and
                // restart buttons and the level 0 buttons set it back to 1.
                AudioListener.volume = 0;


            }

        // This block runs on each OnGUI pass while the flag holds. The panel appears only once
        // GameOver has set gameOver, 2.5 seconds after it was scheduled, and the !IsPause test
        // gives the pause panel priority.
        if (collision.gameover && !IsPause)
        {
            Invoke("GameOver", 2.5f);
            if (gameOver)
            {
                
                
                if (isDeathAds)
                {
                    AdsManager.SharedObject().ShowHeyzapInterstitial();
                    isDeathAds = false;
                }
                
                GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.3f), texGameOver);
                // Style 6 marks the button that reloads level 1 and style 5 the one that loads
                // level 0, the same pairing the pause and mission panels use.
                if (GUI.Button(new Rect(Screen.width * 0.23f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[6]))
                {
                    IsPause = false;
                    Application.LoadLevel(1);
                }

                if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[5]))
                {
                    IsPause = false;
                    Application.LoadLevel(0);
                    AudioListener.volume = 1;
                }
            }
        }

        if (IsPause)
        {
            // This is reasserted on every pass because playerauto and getonanimation set timeScale
            // back to 1 in their Update methods.
            Time.timeScale = 0;
            GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.3f), texPause);
            if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[7]))
            {
                IsPause = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;
            }

            if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[6]))
            {
                IsPause = false;
                Application.LoadLevel(1);
                AudioListener.volume = 1;
            }


            if (GUI.Button(new Rect(Screen.width * 0.68f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[5]))
            {
                IsPause = false;
                Application.LoadLevel(0);
                AudioListener.volume = 1;
            }

        }

        // missioncomplete is raised by playerauto.DisableScript. missioncompleteend uses GUI
        // calls, so it has to be called from inside OnGUI as it is here.
        if (missioncomplete)
        {
            missioncompleteend();

            if (isDeathAds)
            {
                AdsManager.SharedObject().ShowHeyzapInterstitial();
                isDeathAds = false;
            }
        }
    }

    [System.NonSerialized]
    static private int iTime = 0;
    [System.NonSerialized]
    static public bool missioncomplete;
    /// <summary>
    /// Called by name through Invoke from OnGUI, so renaming it breaks that string. Freezing time
    /// here also stops Update-driven movement while the panel is shown.
    /// </summary>
    public virtual void GameOver()
    {
        gameOver = true;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Freezes time and draws the mission-over panel with restart and menu buttons. Its GUI.Button
    /// calls only work during OnGUI.
    /// </summary>
    public virtual void missioncompleteend()
    {
        Time.timeScale = 0;
        GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.3f), missionover);
        if (GUI.Button(new Rect(Screen.width * 0.23f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[6]))
        {
            IsPause = false;
            Application.LoadLevel(1);
        }

        if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.49f, Screen.width * 0.22f, Screen.height * 0.25f), " ", guiSkin.customStyles[5]))
        {
            IsPause = false;
            Application.LoadLevel(0);
            AudioListener.volume = 1;
        }
    }
}
