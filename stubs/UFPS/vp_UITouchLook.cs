// Stand-in for the UFPS first-person kit: the touch look control and its sensitivity.
using UnityEngine;

public class vp_UITouchLook : MonoBehaviour
{
    public float sensitivity;

    public void refreshAimsensitivity()
    {
        sensitivity = UserPrefs.aimSensitivity;
    }
}
