using System;
using UnityEngine;

// The half of Fade that holds its fields, public as the converted UnityScript made them.
public partial class Fade
{
    public Texture2D fadeOutTexture;
    public float fadeSpeed;
    public int drawDepth;
    public float alpha;
    public int fadeDir;
}
