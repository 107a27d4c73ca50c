// Stand-in for the blur image effect of Unity's Standard Assets. The HUD only switches it on and
// off; the blur itself is rendering and is not rebuilt.
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.Behaviour
    {
    }
}
