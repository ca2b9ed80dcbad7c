/*
 * A mute toggle for music or sound, chosen by audioType, that flips the matching flag on the
 * injected global model and swaps the sprite to match. Start aligns the sprite once with the
 * stored setting, swapping only when the flag is off, so each later Toggle keeps sprite and flag
 * in step.
 */
using UnityEngine;
using Zenject;

public class AudioButton : MonoBehaviour
{
    [Inject] readonly Model_Global _Global;

    public AudioPlayers audioType;

    SpriteSwapper m_spriteSwapper;

    private void Awake()
    {
        m_spriteSwapper = GetComponent<SpriteSwapper>();
    }

    private void Start()
    {
        switch (audioType)
        {
            case AudioPlayers.Music:
                if (_Global.rxMusic.Value == false)
                    m_spriteSwapper.SwapSprite();
                break;
            case AudioPlayers.Sound:
                if(_Global.rxSound.Value == false)
                    m_spriteSwapper.SwapSprite();
                break;
        }
    }
    /// <summary>
    /// 切换音效静音状态
    /// </summary>
    public void Toggle()
    {
        switch (audioType)
        {
            case AudioPlayers.Music:
                _Global.rxMusic.Value = !_Global.rxMusic.Value;
                break;
            case AudioPlayers.Sound:
                _Global.rxSound.Value = !_Global.rxSound.Value;
                break;
        }

        m_spriteSwapper.SwapSprite();
    }
}
