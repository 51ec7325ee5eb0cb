/*
 * Resets a static point total on Start and adds 10 for each trigger object named "score" that this
 * object touches, destroying it. It draws the total on each GUI pass, using a skin style sized to
 * the screen.
 */
using UnityEngine;

[System.Serializable]
public class score : MonoBehaviour
{
    public GUISkin guiSkin;
    public static int Points;

    public virtual void Start()
    {
        Points = 0;
        guiSkin.customStyles[0].fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
    }

    public virtual void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.name == "score")
        {
            Points += 10;
            Destroy(obj.gameObject, 0);
        }
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(Screen.width * 0.02f, Screen.width * 0.02f, Screen.width * 0.075f, Screen.height * 0.11f), "SCORE : " + Points, guiSkin.customStyles[0]);
    }
}
