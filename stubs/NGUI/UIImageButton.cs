// Stand-in for the NGUI UI kit: a button that swaps sprites by state.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
}
