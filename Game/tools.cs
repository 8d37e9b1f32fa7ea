/*
 * Provides logging helpers gated by mIsShowDebug and a helper that walks a path of child names to
 * reach a descendant object.
 */
using UnityEngine;

public class tools
{
	public static bool mIsShowDebug = true;

	public static void GameLog(string classname, string text)
	{
		if (mIsShowDebug)
		{
			Debug.Log("[" + classname + "]  " + text);
		}
	}

	public static void GameLog(UnityEngine.Object obj, string text)
	{
		GameLog(obj.GetType().ToString(), text);
	}

	/// <summary>
	/// Walks the names from index count. With {"ani","buttonStart"} and count 0, it finds ani and
	/// then returns ani's child buttonStart. If an intermediate child is missing, it returns null.
	/// </summary>
	public static GameObject GetBtnForeach(Transform t, string[] str, int count)
	{
		if (count < str.Length - 1)
		{
			t = t.FindChild(str[count]);
			if (t == null)
			{
				return null;
			}
			count++;
			return GetBtnForeach(t, str, count);
		}
		return t.FindChild(str[count]).gameObject;
	}
}
