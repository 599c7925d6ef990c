// Stand-in for iTween: the tween component, only switched on and off here.
using UnityEngine;

public class iTween : MonoBehaviour
{
}
