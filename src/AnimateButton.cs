using UnityEngine;

/// <summary>
/// A pulsing button; the screens only switch the pulse on and off.
/// </summary>
public class AnimateButton : MonoBehaviour
{
}
