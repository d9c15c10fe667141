// Stand-in for the 2DxFX grey-scale effect: a sprite effect that is on while the component is
// enabled. Nothing is drawn. Not 2DxFX's code.
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
}
