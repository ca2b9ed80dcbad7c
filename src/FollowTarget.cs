/*
 * Moves this transform toward target every frame, smoothed when lerp is positive and snapped
 * otherwise, and optionally copies its rotation unsmoothed.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    [Header(" [ --- ] Setting")]
    public bool followRotation;
    public float lerp;
    public Transform target;

    private void Update()
    {
        if (!target)
            return;

        if (lerp > 0)
        {
            // The step fraction is deltaTime × lerp: lerp 10 at 60 fps closes about 1/6 of the
            // remaining gap each frame, and a product above 1 is clamped by Lerp, which snaps.
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * lerp);
        }
        else
        {
            transform.position = target.position;
        }

        if (followRotation)
        {
            transform.rotation = target.rotation;
        }
    }

    public void SetTarget(Transform tran)
    {
        target = tran;
    }
}
