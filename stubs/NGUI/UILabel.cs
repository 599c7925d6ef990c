// Stand-in for the NGUI UI kit: a text label.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}
