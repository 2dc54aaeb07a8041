/*
 * Scrolls the renderer's texture sideways each frame, driven by elapsed time.
 */
using UnityEngine;

public class TextureRotate : MonoBehaviour
{
    void Update()
    {
        if (name == "Blood River Rise")
        {
            this.transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * 1f, 0f);
        }
        else
        {
            // Eases between offsets 0 and 0.02 and back over a four-second cycle.
            this.transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Mathf.SmoothStep(0, 0.02f, Mathf.PingPong(Time.time / 2, 1)), 0f);
        }
    }
}
