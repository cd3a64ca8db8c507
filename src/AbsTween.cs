using UnityEngine;

/// <summary>
/// Base of the game's transform tweens: after `delay`, runs `duration` seconds of game time and hands doUpdate the
/// time percent, 0 to 1. begin starts a run; a run starts by itself on the first frame.
/// </summary>
public abstract class AbsTween : MonoBehaviour
{
	/// <summary>
	/// Easing of a run: EaseIn and EaseOut by easePower, Elastic goes elasticRadius of the way past the end and comes
	/// back, Damp settles on the end ever slower (dampLog the sharper).
	/// </summary>
	public enum TweenFunction
	{
		Linear,
		EaseIn,
		EaseOut,
		Elastic,
		Damp,
	}

	public float duration = 1f;
	public float delay;
	public ReverseType reverseType;
	public TweenFunction tweenFunction;
	public TweenFunction tweenFunctionReverse;
	public float easePower;
	public float elasticRadius;
	public float dampLog;

	public bool isWorldTransform;
	public BezierLineType bezierLineType;
	public Vector3 BezierUp = Vector3.up;
	public float BezierLength1;
	public float BezierLength2;
	public float BezierRadius1;
	public float BezierRadius2;

	/// <summary>
	/// The easing in use: tweenFunction, or tweenFunctionReverse once a TwoFuction run is past halfway.
	/// </summary>
	[HideInInspector]
	public TweenFunction Tmp;
	[HideInInspector]
	public Vector3 fromV3;
	[HideInInspector]
	public Vector3 toV3;
	[HideInInspector]
	public Vector3 BezierPoint1;
	[HideInInspector]
	public Vector3 BezierPoint2;

	float time;

	void Start()
	{
		begin();
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time < delay) return;
		float percent = duration > 0f ? Mathf.Clamp01((time - delay) / duration) : 1f;
		doUpdate(percent);
		if (percent >= 1f) enabled = false;
	}

	public virtual void begin()
	{
		Tmp = tweenFunction;
		time = 0f;
		enabled = true;
	}

	public abstract void doUpdate(float percent);

	/// <summary>
	/// Places the object p of the way along its path; timePercent is the time percent of the run.
	/// </summary>
	public abstract void setInterval(float p, float timePercent);

	public float InterValue(TweenFunction f, float p)
	{
		switch (f)
		{
			case TweenFunction.EaseIn:
				return Mathf.Pow(p, easePower);
			case TweenFunction.EaseOut:
				return 1f - Mathf.Pow(1f - p, easePower);
			case TweenFunction.Elastic:
				// p + c·p·(1 − p) peaks at 1 + elasticRadius.
				float c = 1f + 2f * elasticRadius + Mathf.Sqrt((1f + 2f * elasticRadius) * (1f + 2f * elasticRadius) - 1f);
				return p + c * p * (1f - p);
			case TweenFunction.Damp:
				return (1f - Mathf.Pow(2.7182818f, -dampLog * p)) / (1f - Mathf.Pow(2.7182818f, -dampLog));
			default:
				return p;
		}
	}

	/// <summary>
	/// Unclamped, so an Elastic run can pass the end.
	/// </summary>
	public static Vector3 Lerp(Vector3 from, Vector3 to, float p)
	{
		return from + (to - from) * p;
	}

	public static Quaternion SLerp(Quaternion from, Quaternion to, float p)
	{
		return Quaternion.Slerp(from, to, p);
	}
}
