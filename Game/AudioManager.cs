using UnityEngine;

/// <summary>
/// Background music plays on this object's own AudioSource (MusicSet and UISet stop and restart
/// it), only while Global's Music is on. Each sound gets an AudioSource of its own on a new object
/// at the emitter, silent while Global's Sound is off; the caller starts it.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;

	public AudioClip clipBgMenu;
	public AudioClip clipGame01;
	public AudioClip clipGame02;
	public AudioClip clipGameStart;

	private AudioSource bgSource;

	public static AudioManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
		bgSource = GetComponent<AudioSource>();
		if (bgSource == null) bgSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// The clip is kept even while music is off, so turning music on plays it.
	/// </summary>
	public void PlayBG(AudioClip clip)
	{
		bgSource.clip = clip;
		bgSource.loop = true;
		if (Global.Instance == null || Global.Instance.Music)
		{
			bgSource.Play();
		}
	}

	public void StopBG()
	{
		bgSource.Stop();
	}

	public AudioSource Play(AudioClip clip, Transform emitter)
	{
		return Play(clip, emitter, 1f, false);
	}

	public AudioSource Play(AudioClip clip, Transform emitter, bool loop)
	{
		return Play(clip, emitter, 1f, loop);
	}

	/// <summary>
	/// The source's object follows the emitter and, unless it loops, is destroyed when the clip
	/// has had time to play.
	/// </summary>
	public AudioSource Play(AudioClip clip, Transform emitter, float volume, bool loop)
	{
		AudioSource source = Create(clip, emitter.position, volume, loop);
		source.transform.parent = emitter;
		return source;
	}

	public AudioSource Play(AudioClip clip, Vector3 point, bool loop)
	{
		return Create(clip, point, 1f, loop);
	}

	private AudioSource Create(AudioClip clip, Vector3 point, float volume, bool loop)
	{
		GameObject go = new GameObject("Audio: " + (clip != null ? clip.name : "null"));
		go.transform.position = point;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = (Global.Instance == null || Global.Instance.Sound) ? volume : 0f;
		if (!loop)
		{
			Destroy(go, clip != null ? clip.length : 0f);
		}
		return source;
	}
}
