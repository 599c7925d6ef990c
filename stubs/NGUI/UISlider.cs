// Stand-in for the NGUI UI kit: a slider that tells its receiver when its value changes.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    float current;

    public float value
    {
        get { return current; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped == current)
                return;
            current = clamped;
            if (eventReceiver != null)
                eventReceiver.SendMessage(functionName, current, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The older name of value.</summary>
    public float sliderValue { get { return value; } set { this.value = value; } }
}
