/*
 * Holds the name and score Text references for one character row.
 */
using UnityEngine;
using UnityEngine.UI;

public class View_CharacterInfo : MonoBehaviour
{
    public Text text_Name;
    public Text text_Score;
}
