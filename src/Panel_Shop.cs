/*
 * An avatar shop. Start fills each View_InventoryAvatar slot from the inventory entry at the same
 * index and wires its buy button. A click selects an owned avatar, opens the popup when coins fall
 * short, or buys and selects the avatar. RefreshView marks owned slots and moves the shared
 * icon_Selected marker under the selected slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;

public class Panel_Shop : MonoBehaviour {

    [Inject] readonly Model_Global _Global;
    [Inject] readonly Model_Sprite _Sprite;
    [Inject] readonly Model_Inventory _Inventory;

    [Header(" [ --- ] Component")]
    public Transform icon_Selected;
    public Transform content_Inventorys;
    public Popup popup;

    View_InventoryAvatar[] avatars;

    private void Awake()
    {
        popup.gameObject.SetActive(false);
        avatars = content_Inventorys.GetComponentsInChildren<View_InventoryAvatar>();
    }

    private void Start()
    {
        for (int i = 0; i < Mathf.Min(_Inventory.Avatars.Length, avatars.Length); i++)
        {
            string name = _Inventory.Avatars[i].Name;
            avatars[i].image_Character.sprite = _Sprite.Avatar.GetSprite(name);
            avatars[i].text_Price.text = _Inventory.Avatars[i].price.ToString();

            // A per-iteration copy is captured because a lambda that captured i itself would see
            // the loop's final value.
            int index = i;
            avatars[i].button_Buy.onClick.AddListener(() =>
            {
                OnClickCharacterIcon(index);
            });
        }

        RefreshView();
    }

    void OnClickCharacterIcon(int index)
    {
        // Clicking the avatar already selected does nothing.
        if (_Global.rxAvatar.Value == _Inventory.Avatars[index].Name)
            return;

        if (_Inventory.Avatars[index].Num > 0)
        {
            _Global.rxAvatar.Value = _Inventory.Avatars[index].Name;
            icon_Selected.SetParent(avatars[index].transform, false);
        }
        else
        {
            // A price equal to the coin total still buys: 200 coins for a 200 price leaves 0.
            if (_Global.rxCoins.Value < _Inventory.Avatars[index].price)
            {
                popup.Open();
            }
            else
            {
                _Global.rxCoins.Value -= _Inventory.Avatars[index].price;
                _Global.rxAvatar.Value = _Inventory.Avatars[index].Name;
                // Num set to 1 marks the avatar as owned; RefreshView then hides its price and
                // moves the marker.
                _Inventory.Avatars[index].Num = 1;


                RefreshView();
            }
        }
    }

    void RefreshView()
    {
        for (int i = 0; i < Mathf.Min(_Inventory.Avatars.Length, avatars.Length); i++)
        {
            bool active = _Inventory.Avatars[i].Num > 0;
            avatars[i].obj_price.SetActive(!active);
            // Owned slots hide the price and turn _2dxFx off, while unowned slots keep both on.
            avatars[i]._2dxFx.enabled = !active;

            // SetParent with false keeps the marker's local offset, so it sits at the same spot on
            // whichever slot it joins.
            if (_Inventory.Avatars[i].Name == _Global.rxAvatar.Value)
                icon_Selected.SetParent(avatars[i].transform, false);
        }
    }
}
