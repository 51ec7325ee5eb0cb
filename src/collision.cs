using UnityEngine;

/// <summary>
/// Collision script on the horse rig. Touching an object named "obstacle" ends the ride; gameUI1
/// and playerauto read the static flag.
/// </summary>
[System.Serializable]
public class collision : MonoBehaviour
{
    public static bool gameover;

    public virtual void Start()
    {
        // Statics survive Application.LoadLevel, so a restarted level starts with the flag clear.
        gameover = false;
    }

    public virtual void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.name == "obstacle")
            gameover = true;
    }
}
