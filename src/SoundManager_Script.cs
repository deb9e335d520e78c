using UnityEngine;

/// <summary>
/// Plays the music and the sound effects of every scene. It sets _instance in Awake and keeps itself
/// across scene loads; its object carries the AudioListener.
/// </summary>
public class SoundManager_Script : MonoBehaviour {

	public static SoundManager_Script _instance;

	[Header ("### Sounds ###")]
	public AudioClip gpSound;
	public AudioClip levelFail;
	public AudioClip levelComplete;
	public AudioClip click;

	public AudioSource musicSource;
	public AudioSource effectsSource;

	void Awake ()
	{
		_instance = this;
		DontDestroyOnLoad (gameObject);
		musicSource = gameObject.AddComponent<AudioSource> ();
		effectsSource = gameObject.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// Loops the clip on the music source.
	/// </summary>
	public void playMusic_Sound (AudioClip clip)
	{
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void gp_Sound_Stop ()
	{
		musicSource.Pause ();
	}

	public void gp_Sound_Resume ()
	{
		musicSource.UnPause ();
	}

	public void buttonClickSound ()
	{
		effectsSource.PlayOneShot (click);
	}

	/// <summary>
	/// Plays the fail or complete clip on the effects source, beside the paused music.
	/// </summary>
	public void levelFail_Or_CompleteSound (AudioClip clip)
	{
		effectsSource.clip = clip;
		effectsSource.Play ();
	}

	public void Stop_levelFail_Or_CompleteSound ()
	{
		effectsSource.Stop ();
	}
}
