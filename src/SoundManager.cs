using UnityEngine;

/// <summary>
/// Lives on from the Main scene and plays the game's sound effects through its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance = null;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void PlaySingle(AudioClip clip){
		AudioSource source = gameObject.GetComponent<AudioSource> ();
		source.clip = clip;
		source.Play ();
	}
}
