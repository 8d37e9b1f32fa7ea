using UnityEngine;

/// <summary>
/// Path dots for the level map.
/// </summary>
public static class PointController
{
	/// <summary>
	/// n evenly spaced points on the straight line between each pair of neighbouring centers,
	/// the centers themselves left out; fewer than two centers give none.
	/// </summary>
	public static Vector3[] PointList(Vector3[] centers, int n)
	{
		if (centers.Length < 2 || n <= 0)
		{
			return new Vector3[0];
		}
		Vector3[] points = new Vector3[(centers.Length - 1) * n];
		for (int i = 0; i < centers.Length - 1; i++)
		{
			for (int k = 1; k <= n; k++)
			{
				points[i * n + k - 1] = Vector3.Lerp(centers[i], centers[i + 1], k / (float)(n + 1));
			}
		}
		return points;
	}
}
