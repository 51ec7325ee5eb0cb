/*
 * Drives a horse-mounting animation once PlayerRun.isReached is true. Each frame it counts the
 * static myTimer down and picks the horse and player clips by the range the timer is in. A
 * repeating Invoke resets the timer every seven seconds, so the idle and two-legs phases cycle.
 */
using UnityEngine;

[System.Serializable]
public class HorseMountSequence : MonoBehaviour
{
    public GameObject horse;
    public GameObject player;
    public static float myTimer;
    private string textTime;
    private int minutes;
    private int seconds;
    private int fraction;

    public virtual void Start()
    {
        minutes = 0;
        seconds = 0;
        fraction = 0;
        // Starting at 4 gives one second above 3 for the mount clips. Later resets use 3, so those
        // clips play only in the first cycle.
        myTimer = 4;
        Invoke("setTimer", 7);
    }

    public virtual void Update()
    {
        if (PlayerRun.isReached)
        {
            myTimer -= Time.deltaTime;
            if (myTimer > 3)
            {
                horse.animation.Play("horseGetOn", PlayMode.StopAll);
                player.animation.CrossFade("archerHorseGetOn", 0.5f, PlayMode.StopAll);
            }
            if (myTimer > 1 && myTimer < 3)
            {
                player.animation.CrossFade("idleHorse", 0.5f, PlayMode.StopAll);
                horse.animation.Play("horseIdle", PlayMode.StopAll);
            }
            if (myTimer < 1)
            {
                player.animation.CrossFade("archerHorseTwoLegs", 0.5f, PlayMode.StopAll);
                horse.animation.Play("horseTwoLegs", PlayMode.StopAll);
            }
        }
    }

    public virtual void setTimer()
    {
        minutes = 0;
        seconds = 0;
        fraction = 0;
        myTimer = 3;
        Invoke("setTimer", 7);
    }
}
