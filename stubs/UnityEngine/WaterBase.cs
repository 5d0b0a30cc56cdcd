// Plain stand-in for WaterBase of Unity's Standard Assets, not its code: the water's material only.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class WaterBase : MonoBehaviour
    {
        public Material sharedMaterial;
    }
}
