/*
 * A frame-by-frame sprite animation. A timer started in Start ticks every interval seconds while
 * the component is active and enabled, each tick advances the reactive frame index modulo the
 * frame count, and each change of the index writes the matching sprite to the SpriteRenderer.
 * SetAnimation swaps the frame list and restarts at frame 0, Play and Stop gate the advancing, and
 * a positive loopTime ends playback after that much accumulated time.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using System;

[RequireComponent(typeof(SpriteRenderer))]
public sealed class SpriteAnimator : MonoBehaviour
{
    private SpriteAnimation curAnimation;
    private ReactiveProperty<int> frame = new ReactiveProperty<int>(0);

    public float interval = 0.2f;
    public float loopTime;
    bool isPlaying;
    float timer;

    SpriteRenderer render;
    public bool FlipX
    {
        get
        {
            return render.flipX;
        }
    }
    public bool FlipY
    {
        get
        {
            return render.flipY;
        }
    }

    private void Awake()
    {
        render = GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        timer = 0;
        isPlaying = true;
        UpdateRxFrame();
        // UpdateRxFrame above has just advanced the index, so it is reset and force-notified to
        // show frame 0 even if it was already 0.
        frame.SetValueAndForceNotify(0);
    }

    private void Start()
    {
        // interval is read here only once; later changes affect the loopTime count but not the
        // tick rate.
        Observable.Interval(TimeSpan.FromSeconds(interval))
            .Where(_ => isActiveAndEnabled)
            .Subscribe(_ => UpdateRxFrame())
            .AddTo(this);

        frame.Where(_ => curAnimation != null)
            .Subscribe(v => render.sprite = curAnimation.Frames[v]);
    }

    /// <summary>
    /// 更新  序列帧动画 的 播放图片 索引
    /// </summary>
    private void UpdateRxFrame()
    {
        if (curAnimation == null)
        {
            // With no animation, playback is marked stopped, so setting an animation later needs
            // Play or a re-enable before frames advance.
            isPlaying = false;
        }
        else if (isPlaying)
        {
            frame.Value = (frame.Value + 1) % curAnimation.Frames.Count;
            if (loopTime > 0)
            {
                timer += interval;
                // With interval 0.2 and loopTime 1, playback stops once the summed timer reaches
                // 1, after about five advances; a loopTime of 0 loops forever.
                isPlaying = timer < loopTime;
            }
        }
    }

    public void SetAnimation(SpriteAnimation anim)
    {
        if (curAnimation != anim)
        {
            curAnimation = anim;
            frame.SetValueAndForceNotify(0);
        }
    }

    public void SetColor(Color color)
    {
        render.color = color;
    }

    public void Play()
    {
        // The loopTime count restarts only when playback is stopped, so calling Play mid-play does
        // not extend the loop.
        if (!isPlaying)
        {
            timer = 0;
            isPlaying = true;
        }
    }

    public void Stop()
    {
        isPlaying = false;
    }

    public void FlipSpriteX()
    {
        render.flipX = !render.flipX;
    }

    public void FlipSpriteX(bool flip)
    {
        render.flipX = flip;
    }

    public void FlipSpriteY(bool flip)
    {
        render.flipY = flip;
    }

    public void Rotate(float x, float y, float z)
    {
        transform.Rotate(x, y, z);
    }
}
