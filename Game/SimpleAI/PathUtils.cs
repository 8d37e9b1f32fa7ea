/*
 * Path geometry helpers: a tolerance test for coincident points, and a clockwise angle on the XZ
 * plane.
 */
using System;
using UnityEngine;

namespace SimpleAI
{
	public static class PathUtils
	{
		private const float EPSILON = 0.000001f;
		
		public static bool AreVertsTheSame(Vector3 v1, Vector3 v2)
		{
			// The squared distance must be under 0.000001, so points closer than 0.001 units count
			// as the same.
			return (v1 - v2).sqrMagnitude < EPSILON;
		}
		
		public static float CalcClockwiseAngle(Vector3 dir1, Vector3 dir2)
		{
			dir1.y = 0.0f;
			dir2.y = 0.0f;
			
			dir1.Normalize();
			dir2.Normalize();
			
			Vector3 normal = Vector3.Cross(dir1, Vector3.up);
			normal.Normalize();
			
			float dot = Vector3.Dot(dir2, normal);
			float angle = 0.0f;
			float cos = Vector3.Dot(dir1, dir2);
		
			if ( dot > 0.0f )
			{
				// dir2 lies left of dir1. For example, dir1 +Z and dir2 −X give 3π/2.
				angle = (Mathf.PI * 2.0f) - Mathf.Acos(cos);
			}
			else
			{
				angle = Mathf.Acos(cos);
			}
			
			return angle;
		}
	}
}
