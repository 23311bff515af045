using UnityEngine;

/// <summary>
/// Plays the music and the sound effects by clip name; the mute flags are kept in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager instance = null;

	public AudioSource music;
	public AudioSource sfx;

	public static SoundManager Instance {
		get {
			instance = FindObjectOfType<SoundManager> ();
			if (instance == null) {
				instance = new GameObject ("SoundManager").AddComponent<SoundManager> ();
			}
			return instance;
		}
	}

	void Awake ()
	{
		music = gameObject.AddComponent<AudioSource> ();
		music.loop = true;
		sfx = gameObject.AddComponent<AudioSource> ();
	}

	public static bool IsMusicMute {
		get {
			return PlayerPrefs.GetInt ("musicmute", 0) == 1;
		}
	}

	public static bool IsSoundMute {
		get {
			return PlayerPrefs.GetInt ("soundmute", 0) == 1;
		}
	}

	public static void ToggleMusic ()
	{
		PlayerPrefs.SetInt ("musicmute", IsMusicMute ? 0 : 1);
		if (IsMusicMute) {
			Instance.music.Stop ();
		} else {
			Instance.music.Play ();
		}
	}

	public static void ToggleSound ()
	{
		PlayerPrefs.SetInt ("soundmute", IsSoundMute ? 0 : 1);
	}

	/// <summary>
	/// Loops that clip; a muted channel keeps the clip and plays nothing until it is turned on.
	/// </summary>
	public void playMusic (string name, float volume = 1f)
	{
		music.clip = Resources.Load<AudioClip> (name);
		music.volume = volume;
		if (IsMusicMute) {
			music.Stop ();
		} else {
			music.Play ();
		}
	}

	public void playSfx (string name)
	{
		if (!IsSoundMute) {
			sfx.PlayOneShot (Resources.Load<AudioClip> (name));
		}
	}
}
