// Stand-in for the shader effect component _2dxFX_LightningBolt: nothing is drawn, so it is a plain
// component that is switched on and off.
using UnityEngine;

public class _2dxFX_LightningBolt : MonoBehaviour
{
}
