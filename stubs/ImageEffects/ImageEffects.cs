// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): camera components the code
// switches on/off (enabled) or drives (BloomOptimized.intensity). Nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour { }
	public class Grayscale : MonoBehaviour { }
	public class SepiaTone : MonoBehaviour { }
	public class Bloom : MonoBehaviour { }
	public class SunShafts : MonoBehaviour { }
	public class VignetteAndChromaticAberration : MonoBehaviour { }
	public class BloomOptimized : MonoBehaviour
	{
		public float intensity = 0.75f;
	}
}
