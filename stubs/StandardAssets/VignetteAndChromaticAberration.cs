// Stands in for Unity's Standard Assets vignette screen effect. The renderer is not rebuilt: only
// the intensity the scripts raise and lower is kept.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity;
    }
}
