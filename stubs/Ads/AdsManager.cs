// Stand-in for the MoPub ad manager: there is no ad network here, so it shows nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public void ShowMopubAdOnLevelEnd()
    {
        Debug.Log("No level-end ad: no ad network here");
    }
}
