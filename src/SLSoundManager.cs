using UnityEngine;

/// <summary>
/// The game's music and sounds (the "Music/bgm" prefab SDGameManager sets up): audioSource plays
/// the music from Resources/Music, effectSource the button and event sounds from Resources/Sounds.
/// </summary>
public class SLSoundManager : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioSource effectSource;

	/// <summary>
	/// Plays the named music from its start, unless it plays already.
	/// </summary>
	public void ChangeMusicTo(string musicName)
	{
		AudioClip clip = Resources.Load<AudioClip>("Music/" + musicName);
		if (audioSource.clip == clip && audioSource.isPlaying)
		{
			return;
		}
		audioSource.clip = clip;
		audioSource.Play();
	}

	/// <summary>
	/// The button sound of that number (SDConstants.ButtonClickSoundType).
	/// </summary>
	public void PlayButtonSound(int type)
	{
		effectSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/button" + type));
	}

	/// <summary>
	/// The warning that a boss comes.
	/// </summary>
	public void playBossCominEffect()
	{
		effectSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/bossComing"));
	}
}
