/*
 * Holds one shop entry's image, grayscale effect, price display and buy button.
 */
using UnityEngine;
using UnityEngine.UI;

public class View_InventoryAvatar : MonoBehaviour
{
    public Image image_Character;
    public Text text_Price;
    public Button button_Buy;
    public GameObject obj_price;
    public _2dxFX_GrayScale _2dxFx;
}
