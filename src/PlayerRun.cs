/*
 * Walks this object toward Target each frame until it is within one unit on x and z, then sets a
 * fixed yaw and cross-fades player to the idle animation; a static flag ends the movement.
 */
using UnityEngine;
[System.Serializable]
public class PlayerRun: MonoBehaviour {
    public GameObject Target;
    public GameObject player;
    [System.NonSerialized]
    public static bool isReached = true;
    public virtual void Start() {
      isReached = false;
    }

    public virtual void Update() {
      if (isReached == false) {
        transform.LookAt(Target.transform);
        Quaternion rotation = Quaternion.LookRotation(Target.transform.position - transform.position, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);
        // Speed is one unit per second, independent of frame rate.
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, Time.deltaTime * 1);
      }
      if (isReached == false) {
        // Any early return keeps the flag false, so movement continues next frame; y is not
        // checked.
        if (transform.position.x > Target.transform.position.x + 1) {
          return;
        }
        if (transform.position.x < Target.transform.position.x - 1) {
          return;
        }
        if (transform.position.z > Target.transform.position.z + 1) {
          return;
        }
        if (transform.position.z < Target.transform.position.z - 1) {
          return;
        }
        isReached = true;
        int angle = 50;
        transform.rotation = Quaternion.Euler(0, angle, 0);
        player.animation.CrossFade("idle", 0.5F, PlayMode.StopAll);
      }
    }
}
