// Stand-in for the NGUI UI kit: a sprite from an atlas.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float alpha = 1f;

    /// <summary>There is no atlas here to take the sprite's size from, so nothing changes.</summary>
    public void MakePixelPerfect() { }
}
