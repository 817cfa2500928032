/*
 * Small vector helpers: the angle in degrees from one point to another, and the unit direction
 * between two positions.
 */
using UnityEngine;

/// <summary>
/// ベクトル操作集
/// </summary>
public static class VectorCalculator {

	/// <summary>
	/// 二点間の角度を求める
	/// </summary>
	public static float GetAim(Vector2 p1 , Vector2 p2)
	{
		var dx = p2.x - p1.x ;
		var dy = p2.y - p1.y ;
		// Atan2 gives results from -180 to 180 degrees, measured from the +x axis; from (0,0) to
		// (0,1) this returns 90, and identical points give 0.
		var rad = Mathf.Atan2(dy,dx) ;
		return rad * Mathf.Rad2Deg ;
		
	}

	/// <summary>
	/// 二点間のベクトルを求める
	/// </summary>
	public static Vector3 GetDirection(Vector3 start, Vector3 goal)
	{
		var dir    = goal - start;
		var length = dir.magnitude;
		// A zero-length difference returns Vector3.zero instead of dividing by zero.
		var vec = length > 0f ? dir / length : Vector3.zero;
		return vec;
	}

}
