/*
 * Hides its GameObject in Awake, so the object starts inactive at runtime.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
	void Awake()
    {
        gameObject.SetActive(false);
    }
}
