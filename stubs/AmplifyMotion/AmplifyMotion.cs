// Stand-in for Amplify Motion (camera motion blur): the effect's settings as plain fields; no rendering.
using UnityEngine;

namespace AmplifyMotion
{
	public enum Quality { Mobile, Standard, SoftEdge }
}

public class AmplifyMotionEffectBase : MonoBehaviour
{
	static AmplifyMotionEffectBase s_first;
	public static AmplifyMotionEffectBase FirstInstance { get { return s_first; } }

	public AmplifyMotion.Quality QualityLevel = AmplifyMotion.Quality.Standard;
	public bool AutoRegisterObjs = true;
	public int QualitySteps = 1;
	public float MotionScale = 3f;
	public float MinVelocity = 1f;
	public float MaxVelocity = 10f;
	public int workerThreads;
	public bool DebugMode;

	void Awake()
	{
		if (s_first == null)
		{
			s_first = this;
		}
	}
}

public class AmplifyMotionEffect : AmplifyMotionEffectBase
{
}
