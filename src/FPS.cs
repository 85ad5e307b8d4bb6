/*
 * Draws a frame-time and frames-per-second label in the top-left corner, sized to 2% of the screen
 * height.
 */
using UnityEngine;
using UnityEngine.UI;


public class  FPS : MonoBehaviour
{
    float deltaTime = 0.0f;

    public FPS()
    {
    }

    void Update()
    {
        // This is an exponential moving average: each frame moves the estimate 10% of the way
        // toward the unscaled frame time, so changes to timeScale do not affect it.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }

}
