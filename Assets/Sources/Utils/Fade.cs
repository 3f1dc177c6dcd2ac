/*
 * Draws a full-screen texture on each GUI pass with an alpha that moves toward 0 or 1 at fadeSpeed
 * per second. fadeIn and fadeOut only set the direction, and the queries read the clamped alpha.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Fade : MonoBehaviour
{

    public Fade()
    {
        fadeSpeed = 0.1f;
        drawDepth = -1000;
        alpha = 1f;
        fadeDir = -1;
    }

    public virtual void OnGUI()
    {
        // At a fadeSpeed of 0.3, a full fade from 1 to 0 takes about 3.3 seconds.
        alpha = alpha + fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        Color tempColor = GUI.color;
        tempColor.a = alpha;
        GUI.color = tempColor;
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public virtual void setFadeSpeed(float lspeed)
    {
        fadeSpeed = lspeed;
    }

    public virtual bool isOnFade()
    {
        // The fade counts as running only while alpha is strictly between 0 and 1.
        bool res = (alpha != 1f);
        if (res)
        {
            res = (alpha != 0);
        }
        return res;
    }

    public virtual void fadeIn()
    {
        fadeDir = -1;
    }

    public virtual void fadeOut()
    {
        fadeDir = 1;
    }

    public virtual bool isWhite()
    {
        return alpha == 0;
    }

    public virtual bool isBlack()
    {
        return alpha == 1;
    }

    public virtual void Awake()
    {
        alpha = 1;
        // This replaces the constructor's speed of 0.1 and restarts from fully opaque.
        fadeSpeed = 0.3f;
    }

    public virtual void Main()
    {
    }

}
