/*
 * Plays the mount-up sequence: it places the player object, cross-fades the player into the get-on
 * clip and runs a camera cut from camera2 to camera3 to camera1, timed by myTimer. Two Invoke
 * steps end it. After one second the horse-idle clip starts, and four seconds later this component
 * is disabled and playerauto on the same object is enabled, which starts the ride.
 */
using UnityEngine;

public class getonanimation : MonoBehaviour {
	public AnimationClip GetOn;
	public GameObject player;
    public GameObject camera1;

    public GameObject camera2;

    public GameObject camera3;

    public GUISkin skin;

    public GameObject horse;

    // Use this for initialization
    public virtual void Start()
    {
        minutes = 0;
        seconds = 0;
        fraction = 0;
        myTimer = 4;

        GameObject.Find("Third Person Control").transform.position = new Vector3(581.7606f, 4.475133f, 275.9387f);
        GameObject.Find("Third Person Control").transform.eulerAngles = new Vector3(2.455856e-08f, -2.084408e-10f, -6.031756e-09f);
		// Layer 89 puts the get-on clip above clips on lower layers, since higher layers take
		// priority in legacy Animation blending.
		player.animation[GetOn.name].layer = 89;      
        player.animation.CrossFade("archerHorseGetOn", 0.5f, PlayMode.StopAll);
        camera1.SetActive( false);
        camera2.SetActive( true);
        Invoke("StartIdleHorse", 1);
    }

    [System.NonSerialized]
    public static float myTimer ;
    private string textTime ;

    private int minutes ;

    private int seconds ;

    private int fraction ;

    public virtual  void Update()
    {

        // With myTimer starting at 4, camera2 shows until the timer reaches 2, camera3 while it is
        // between 2 and 0, and camera1 once it drops below 0. During that last stretch the timer
        // is decremented twice per frame.
        if (camera2.activeSelf)
        {
            myTimer -= Time.deltaTime;

            if (myTimer <= 2)
                camera2.SetActive(false);
        }
        else if (!camera2.activeSelf)
           {
                    myTimer -= Time.deltaTime;
                    if (myTimer < 2 && myTimer >0)
                        camera3.SetActive(true);
                    else
                     if(camera3.activeSelf)
                        {
                        myTimer -= Time.deltaTime;
                            if (myTimer <0)
                            {
                                camera3.SetActive( false);
                                camera1.SetActive( true);
                            }
                        }
            
            }
            // Forces normal speed every frame, overriding any timeScale left at 0.
            Time.timeScale = 1.0f;
    }
     

    public virtual void StartIdleHorse()
    {
        player.animation.CrossFade("idleHorse", 0.5f, PlayMode.StopAll);
        Invoke("disablescript", 4f);
        
    }

    public virtual void disablescript()
    {

        (GetComponent(typeof(getonanimation)) as getonanimation).enabled = false;
        (GameObject.Find("Third Person Control").GetComponent(typeof(playerauto)) as playerauto).enabled = true;
  }

  


    public virtual void OnGUI()
    {
        if (myTimer > 0)
        {
            // Splits the seconds into minutes, seconds and hundredths: 65.25 gives 1, 5 and 25,
            // formatted as "01:05:25". Once the timer reaches 0 or below, the last values are
            // kept.
            minutes = (int)(myTimer / 60);
            seconds = (int)myTimer % 60;
            fraction = (int)(myTimer * 100) % 100;
        }

        //update the label value
        textTime = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
    }

}
