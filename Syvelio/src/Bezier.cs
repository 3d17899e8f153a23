using UnityEngine;

/// <summary>
/// Tween the object's position along a cubic Bezier curve.
/// </summary>

public class Bezier : uTweener
{
	public Transform target;
	public Vector3[] path;
	public bool isWorld;

	/// <summary>
	/// factor maps linearly from 0 to 1 onto the curve parameter.
	/// </summary>
	float from = 0;
	float mValue;
	float to = 1f;
	/// <summary>
	/// Tween's current value.
	/// </summary>

	public float value
	{
		get
		{
			return mValue;
		}
		set
		{
			mValue = value;
			if (target != null)
			{
				if (isWorld)
					target.position = GetBezierPoint(mValue);
				else
					target.localPosition = GetBezierPoint(mValue);
			}
		}
	}

	protected override void Start()
	{
		if (target == null)
			target = transform;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float val = from + (factor * (to - from));
		// The clamp keeps t in [0,1] even if factor overshoots. For example, a factor of 1.2 stops
		// at the end point.
		value = Mathf.Clamp01(val);
	}

	public void OnDrawGizmos()
	{
		if (path == null)
			return;

		for (int i = 0; i < path.Length; i++)
		{
			// Spheres are drawn at the raw path values as world positions, whatever isWorld is set
			// to.
			Gizmos.DrawWireSphere(path[i], 1);
		}
	}

	/// <summary>
	/// Only the first four path entries are used: start, two control points, end.
	/// </summary>
	public Vector3 GetBezierPoint(float t)
	{
		return GetBezierPoint(t, path[0], path[1], path[2],path[3]);
	}

	/// <summary>
	/// 获得贝塞尔曲线的坐标
	/// 贝塞尔曲线算法:
	///三阶贝赛尔曲线p(t) = p0*(1-t)^3 + 3*p1*t*(1-t)^2 + 3*p2*(1-t)*t^2 + p3*t^3 
	///二阶贝赛尔曲线 p(t) = p0*(1-t)^2 + 2*p1*t*(1-t) + p2*t^2 
	///其中p0为起点，ps为控制点，p2为终点，t为当前时间[0,1] 
	///根据上面的公式计算出时间t所对应的坐标 
	/// </summary>
	/// <returns>The bezier point.</returns>
	/// <param name="t"> 当前时间[0,1] </param>
	/// <param name="p0"> 起点坐标 </param>
	/// <param name="p1"> 控制点坐标 </param>
	/// <param name="p2"> 控制点2坐标 </param>
	/// <param name="p3"> 终点坐标 </param>
	public Vector3 GetBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		// Bernstein weights. For example, t = 0.5 gives 0.125, 0.375, 0.375, 0.125, which sum to
		// 1.
		float a = 1 - t;
		float tt = t * t;
		float aa = a * a;
		float uu = a * aa;
		float ttt = t * tt;
		Vector3 p = uu * p0;
		p += 3 * aa * t * p1;
		p += 3 * a * tt * p2;
		p += ttt * p3;
		return p;
	}
}
