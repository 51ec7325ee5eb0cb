/*
 * Runs the mounted ride: it moves this object along patrolPoints, plays walk and then run
 * animations on horse and rider, and offers an on-screen jump button. getonanimation enables it.
 * Start seats the archer on the horse spine and sets the animation layers. When the index reaches
 * 9, DisableScript raises gameUI1.missioncomplete; collision.gameover disables the component
 * instead. The jump button is hidden while gameUI1.IsPause or gameOver is set.
 */
using UnityEngine;

public class playerauto : MonoBehaviour 
{
	public Transform[] patrolPoints; 
	
	public float patrolWalkSpeed = 5.0f;
	
	public AnimationClip patrolRunAnimation;
	
	public float delayAtPatrolPointMin = 2.0f;
	
	public float delayAtPatrolPointMax = 5.0f;
    PatrolBehaviorState patrolBehaviorState;

    int patrolPointIndex;

    float timeToWaitBeforeNextMove;

    Vector3 rotatePlane;

    public Transform horseSpine;

    public  GameObject player;

    public AnimationClip playerwalk;

    public AnimationClip horserun;

    public AnimationClip HorseJumpAnim;

    public AnimationClip PlayerJumpAnim;

    public GameObject horse1;

    public GameObject horse2;

    public AnimationClip GetOn;

    public Transform horse;

    public Transform archer;

    public bool crossedidle;

    public Transform cameraPivotParent;

    public bool isQuit;

    public GUISkin skin;

    public static bool jump;

    float SW = Screen.width;
    
    float SH = Screen.height;

    int touchcount;

    public GameObject head;

    public GameObject frontrightfoot;

    public GameObject frontleftfoot;

    public float mytime;

    public  void PlayRandomWalkAnimation()  { }
	
	// Use this for initialization
    public virtual void Start()
    {
        // The sound preference is stored as the string "True". Any other value, including the
        // empty string PlayerPrefs returns for a missing key, leaves both sound objects as they
        // are in the scene.
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            horserunsound.SetActive(true);
            horsejumpsound.SetActive(false);
        }

        minutes = 0;
        seconds = 0;
        fraction = 0;
        myTimer = 3;

        jump = false;
            horse1.SetActive(false);
            horse.Find("horseSaddle").renderer.enabled =  true;
            // Parenting the archer to the horse spine makes the rider follow the horse's bone
            // motion.
            archer.parent = horseSpine;

            // The jump clips get layers above horseRun's 45, so they override the run while
            // playing. WrapMode.Once stops the horse jump after a single pass.
            horse.animation[HorseJumpAnim.name].layer = 48;

            player.animation[PlayerJumpAnim.name].layer = 58;

            horse.animation[HorseJumpAnim.name].wrapMode = WrapMode.Once;
        
        horse.animation["horseRun"].layer = 45;

        patrolPointIndex = 0;
        patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
        timeToWaitBeforeNextMove = -1.0f;

        crossedidle = false;
    }

    public virtual Vector3 GetCurrentDestination()
    {
        return patrolPoints[patrolPointIndex].position;
    }

    public virtual void ChooseNextDestination()
    {
        patrolPointIndex++;

        if (patrolPointIndex >= patrolPoints.Length)
            patrolPointIndex = 0;
    }

    public virtual void UpdateMovingToNextPatrolPoint()
    {
        Vector3 currentDestination = GetCurrentDestination();
         // Facing the destination and then translating along local forward moves straight at it at
         // patrolWalkSpeed units per second. At speed 5, a 60 fps frame covers about 0.083 units,
         // well inside the 0.5 arrival radius.
         transform.forward = currentDestination - transform.position;
         transform.Translate(Vector3.forward * patrolWalkSpeed * Time.deltaTime);
		
        if ((GetCurrentDestination() - transform.position).magnitude < 0.5f)
        {
            timeToWaitBeforeNextMove = Random.Range(delayAtPatrolPointMin,delayAtPatrolPointMax);
			patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
        }
    }

    public virtual void UpdateWaitingForNextMove()
    {
        timeToWaitBeforeNextMove -= Time.deltaTime;

        // The wait ends at 1 second rather than 0, so a random draw of 2 to 5 seconds gives an
        // actual pause of 1 to 4 seconds.
        if (timeToWaitBeforeNextMove < 1.0f)
        {
            ChooseNextDestination();
            patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // For the first 3 seconds the horse walks. After that it runs unless horse2 is playing its
        // jump clip. The rider stays on runHorse throughout.
        myTimer -= Time.deltaTime;
        if (myTimer > 0)
            {
                horse.animation.Play("horseWalk", PlayMode.StopAll);
                player.animation.CrossFade("runHorse", 0.5f, PlayMode.StopAll);
            }
        else
            {
                player.animation.CrossFade("runHorse", 0.5f, PlayMode.StopAll);
                if (!horse2.animation.IsPlaying("jump"))
                horse.animation.Play("horseRun", PlayMode.StopAll);              
            }
        // On a frame where Escape is pressed, timeScale is left alone; on every other frame it is
        // forced to 1.
        if (Input.GetKeyDown(KeyCode.Escape))
        isQuit = !isQuit;
        else
        Time.timeScale = 1.0f;
        gameObject.rigidbody.useGravity = true;
             if (patrolBehaviorState ==
            PatrolBehaviorState.MovingToNextPatrolPoint)
             {
                 UpdateMovingToNextPatrolPoint();
             }
             else if (patrolBehaviorState == PatrolBehaviorState.WaitingForNextMove)
             {
                 UpdateWaitingForNextMove();
                 // This test follows UpdateWaitingForNextMove, so it fires as soon as the wait at
                 // point 8 ends and the index becomes 9, before the horse reaches point 9. With
                 // fewer than ten points the index wraps first and this never fires.
                 if (patrolPointIndex == 9)
                 {
                     Invoke("DisableScript", 0f);
                 }
             }
                if (collision.gameover)
                (GetComponent(typeof(playerauto)) as playerauto).enabled = false;   
}

    public virtual void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }
    public GameObject horserunsound;

    public GameObject horsejumpsound;

    /// <summary>
    /// Called by name through Invoke. It stops the run sound, disables this component and raises
    /// the flag that gameUI1 turns into its mission panel.
    /// </summary>
    public virtual void DisableScript()
{
        horserunsound.SetActive(false);
        (GetComponent(typeof(playerauto)) as playerauto).enabled = false;
        gameUI1.missioncomplete=true;
    }

    public Texture jumptexture;


   [System.NonSerialized]
    public static float myTimer ;
   
    private string textTime ;

    private int minutes ;

    private int seconds ;

    private int fraction ;

    public virtual void OnGUI()
    {

        if (myTimer > 0)
        {
            minutes = (int)(myTimer / 60);
            seconds = (int)myTimer % 60;
            fraction = (int)(myTimer * 100) % 100;
        }

        //update the label value
        textTime = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

        // Width and height both come from Screen.height, so the button stays square at any aspect
        // ratio.
        if (!gameUI1.IsPause && !gameUI1.gameOver && (GUI.Button(new Rect(Screen.width * 0.88f, Screen.height * 0.8f, Screen.height * 0.15f, Screen.height * 0.15f), jumptexture, skin.customStyles[0])))
        {
            horserunsound.SetActive(false);
            horsejumpsound.SetActive(PlayerPrefs.GetString("SoundOn") == "True");
            // The jump plays on horse2, the same object Update checks before restarting horseRun.
            // tailTrigger stays false for 0.6 seconds, then tailTriggerMethod sets it and swaps
            // the jump sound back to the run sound.
            horse2.animation.Play("jump", PlayMode.StopAll);
            player.animation["jump"].speed = 0.7f;
            tailTrigger = false;
            Invoke("tailTriggerMethod", 0.6f);
        }
    }

    public static bool tailTrigger;
    public virtual void tailTriggerMethod()
    {
        tailTrigger = true;
        horserunsound.SetActive(PlayerPrefs.GetString("SoundOn") == "True");
        horsejumpsound.SetActive(false);
    }
}
