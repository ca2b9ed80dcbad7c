/*
 * A settings panel that commits the name field to the global model each time editing ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class Panel_Settings : MonoBehaviour
{
    [Inject] readonly Model_Global _Global;

    [Header(" [ --- ] Component")]
    public InputField input_Name;

    private void Start()
    {
        input_Name.onEndEdit.AddListener(v => _Global.PlayerName = v);
    }
}
