/*
 * Plays a looping ring highlight over the first three sprites in elects and lets callers swap the
 * ring art for one of four looks. Enabling the object hides every sprite and starts the loop,
 * which turns the sprites on one by one and then off in reverse order.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectedAnimation : MonoBehaviour {

	public UISprite[] elects;
	public float cdTime = 0.2f;

	void OnEnable () {
		for (int i = 0; i < elects.Length; i++) {
			elects[i].gameObject.SetActive(false);
		}
		// This runs on every enable, and Unity stops the coroutine when the object is deactivated,
		// so each enable starts a fresh cycle from all hidden.
		StartCoroutine ("Play");
	}

	public void SetRed()
	{
		for (int i = 0; i < elects.Length; i++) {
			elects[i].spriteName = "redhuan";
			// MakePixelPerfect resizes each widget to the native size of the newly assigned
			// sprite.
			elects[i].MakePixelPerfect();
		}
	}

	public void SetYellow()
	{
		for (int i = 0; i < elects.Length; i++) {
			elects[i].spriteName = "yellowhuan";
			elects[i].MakePixelPerfect();
		}
	}

	public void SetPurple()
	{
		for (int i = 0; i < elects.Length; i++) {
			elects[i].spriteName = "purplehuan";
			elects[i].MakePixelPerfect();
		}
	}

	public void SetBlue()
	{
		for (int i = 0; i < elects.Length; i++) {
			elects[i].spriteName = "Level_select";
			elects[i].MakePixelPerfect();
		}
	}

	/// <summary>
	/// Needs at least three entries in elects. One cycle is six steps of cdTime, so the default 0.2
	/// s gives 1.2 s: 0, 1 and 2 appear, then 2, 1 and 0 disappear.
	/// </summary>
	IEnumerator Play()
	{
		while (true) {
			elects[0].gameObject.SetActive(true);
			yield return new WaitForSeconds(cdTime);
			
			elects[1].gameObject.SetActive(true);
			yield return new WaitForSeconds(cdTime);
			
			elects[2].gameObject.SetActive(true);
			yield return new WaitForSeconds(cdTime);
			
			elects[2].gameObject.SetActive(false);
			yield return new WaitForSeconds(cdTime);
			
			elects[1].gameObject.SetActive(false);
			yield return new WaitForSeconds(cdTime);
			
			elects[0].gameObject.SetActive(false);
			yield return new WaitForSeconds(cdTime);
		}
	}
}
