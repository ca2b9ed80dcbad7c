/*
 * Holds an animation's frame list, fixed at construction, for SpriteAnimator to cycle through.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpriteAnimation
{
    public SpriteAnimation (List<Sprite> sprites)
    {
        Frames = sprites;
    }

    public List<Sprite> Frames { get; }
}
