// Stand-in for the NGUI UI kit: a tween that scales its object from one size to another.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1f;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0f;
        transform.localScale = from;
    }

    public void Play()
    {
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        transform.localScale = Vector3.Lerp(from, to, factor);
        if (factor >= 1f)
            enabled = false;
    }
}
