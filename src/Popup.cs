/*
 * Open only activates the popup's own object; this class has no way to close it.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
