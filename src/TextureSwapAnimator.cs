/*
 * Animates the material by cycling its main texture through frames at framesPerSecond, looping at
 * the end.
 */
using UnityEngine;

public class TextureSwapAnimator : MonoBehaviour
{
    public Texture2D[] frames;

    public int framesPerSecond = 10;

    void Update()
    {
        int index = Mathf.RoundToInt(Time.time * this.framesPerSecond);

        index = index % this.frames.Length;

        this.GetComponent<Renderer>().material.mainTexture = this.frames[index];
    }

}
