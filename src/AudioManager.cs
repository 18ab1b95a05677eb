using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {

	// Singleton instance
	private static AudioManager instance;

	/// <summary>
	/// Only the first instance is kept as the singleton and survives scene loads; a copy that a
	/// reloaded scene brings is destroyed.
	/// </summary>
	void Awake () {
		// Singleton instance
		if (instance == null ){
			instance = this;
		}
		else {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		// Audio source component
		instance.audio.playOnAwake = false;

	}
	public static void SetClip (AudioClip clip){
		instance.audio.clip = clip;
	}

	public static void PlaySingleSound(AudioClip sound){
		instance.audio.PlayOneShot(sound);
	}

	/// <summary>
	/// Play starts the current clip before loop is set, so looping applies to this run as well.
	/// </summary>
	public static void PlayMusic(){
		instance.audio.Play();
		instance.audio.loop = true;
	}
	public static void StopMusic(){
		instance.audio.Stop();
	}

	public static void PauseMusic(){
		instance.audio.Pause();
	}
	// volume controler
	public static void SetVolume(float volume){
		// Volume outside 0 to 1 is clamped, so 1.5 becomes 1 and -0.2 becomes 0.
		volume = Mathf.Clamp01(volume);
		instance.audio.volume = volume;
	}
}
