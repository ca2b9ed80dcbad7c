using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each swap trades the image's sprite with sp_Swap.
/// </summary>
public class SpriteSwapper : MonoBehaviour
{
    public Sprite sp_Swap;

    public void SwapSprite()
    {
        Image image = GetComponent<Image>();
        Sprite sprite = image.sprite;
        image.sprite = sp_Swap;
        sp_Swap = sprite;
    }
}
