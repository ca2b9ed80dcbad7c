// Stand-in for 2DxFX's grey-scale effect: a component that is only on or off (nothing renders here).
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
}
