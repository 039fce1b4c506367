/*
 * Shows a smoothed frame time and frames per second, and rewrites the label only when the integer
 * FPS value changes.
 */
using TMPro;
using UnityEngine;

using System.Text;

public class FPSCounter : MonoBehaviour
{
    public TextMeshProUGUI label;

    private float deltaTime = 0.0f;
    private int lastFPs;

    readonly StringBuilder sb = new StringBuilder();
    private float msec;
    private int fps;

    void Update()
    {
        // Exponential moving average with factor 0.1. Example: an average of 0.016 followed by a
        // 0.026 frame gives 0.016 + 0.010 × 0.1 = 0.017.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        msec = deltaTime * 1000.0f;
        fps = (int)(1.0f / deltaTime);

        if (fps != lastFPs)
        {
            lastFPs = fps;
            sb.Length = 0;
            sb.AppendFormat("{0:0.0} ms ({1:0.} fps)", msec, fps);
            label.text = sb.ToString();
        }
    }
}
