/*
 * Walks the player on foot through the first patrol points before mounting, with an optional
 * looping footstep clip. It uses the same patrol cycle as playerauto: move to a point, wait a
 * random time, then advance the index. When the wait at point 1 ends and the index becomes 2, it
 * switches to the idle clip and disables itself. Half a second later it enables getonanimation on
 * the "Third Person Control" object.
 */
using UnityEngine;

public class playerautostart : MonoBehaviour {
	public Transform[] patrolPoints; 
	
	public float patrolWalkSpeed = 2.0f;
	
	public AnimationClip patrolRunAnimation;
	
	public float delayAtPatrolPointMin = 2.0f;
	
	public float delayAtPatrolPointMax = 5.0f;
    PatrolBehaviorState patrolBehaviorState;

    int patrolPointIndex;

    float timeToWaitBeforeNextMove;

    Vector3 rotatePlane;

    public GameObject horse;

    public AnimationClip playerwalk;

    public AnimationClip playeridle;

    public Transform archer;

    public GameObject player;

    public Transform cameraPivotParent;

    public GUISkin skin;

    public AudioClip playerwalksound;

    public  void PlayRandomWalkAnimation() { }
	
	// Use this for initialization
    public virtual void Start()
    {
        // The looping clip plays only when the preference string is "True"; ChooseNextDestination
        // replays it under the same test.
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.loop = true;
            audio.clip = playerwalksound;
            audio.Play();
        }
        player.animation[playerwalk.name].layer = 21;
        player.animation[playeridle.name].layer = 23;
        patrolPointIndex = 0;
        patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
        timeToWaitBeforeNextMove = -1.0f;

        player.animation[patrolRunAnimation.name].layer = 40;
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

        if (PlayerPrefs.GetString("SoundOn") == "True")
            audio.Play();
    }

    public virtual void UpdateMovingToNextPatrolPoint()
    {
        Vector3 currentDestination = GetCurrentDestination();

         transform.forward = currentDestination - transform.position;

         transform.Translate(Vector3.forward * patrolWalkSpeed * Time.deltaTime);
         // Zeroing the angles after Translate keeps the step direction taken from the forward
         // assignment but leaves the object unrotated, so it never visibly turns or tilts.
         transform.eulerAngles = new Vector3(0,0,0);
 
        if ((GetCurrentDestination() - transform.position).magnitude < 0.5f)
        {
            timeToWaitBeforeNextMove = UnityEngine.Random.Range(delayAtPatrolPointMin,
                delayAtPatrolPointMax);
				patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
        }
       
    }

    public virtual void UpdateWaitingForNextMove()
    {
        timeToWaitBeforeNextMove -= Time.deltaTime;

        // Stopping at 1 second shortens each random 2 to 5 second wait to 1 to 4 seconds.
        if (timeToWaitBeforeNextMove < 1.0f)
        {
            ChooseNextDestination();
            patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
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
            // The index is read after UpdateWaitingForNextMove may have advanced it. While it is 0
            // or 1, the walk clip plays and the archer is parented to cameraPivotParent.
            if (patrolPointIndex >= 0 && patrolPointIndex < 2)
            {
                player.animation.CrossFade(playerwalk.name, 0.5f, PlayMode.StopAll);
                archer.parent = cameraPivotParent;
            }
            else if (patrolPointIndex == 2)
            {
                // This is reached as soon as the wait at point 1 ends, so the on-foot walk stops
                // there without moving toward point 2.
                audio.Stop();
                player.animation.CrossFade(playeridle.name, 0.5f, PlayMode.StopAll);
                Invoke("DisableScript", 0f);
            }
        }
    }

    public virtual void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

   
    public virtual void DisableScript()
    {
        (GetComponent(typeof(playerautostart)) as playerautostart).enabled = false;
        // The delayed call still runs after this component is disabled, because disabling a
        // MonoBehaviour does not cancel its pending Invoke calls.
        Invoke("EnableAutoControl", 0.5f);
    }
    public virtual void EnableAutoControl()
    {

        (GameObject.Find("Third Person Control").GetComponent(typeof(getonanimation)) as getonanimation).enabled = true;
    }

		
}
