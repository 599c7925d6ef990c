/*
 * Plays sound clips as one-shots on one AudioSource, which Awake takes from the object or adds;
 * PlaySound turns a sound state into its clip, with isOutDoor choosing the outdoor or indoor
 * game-play clip.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds while sound is on in the settings.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioClip buttonClickSound, indoorGamePlaySound, outdoorGamePlaySound, glassBreakingSound;
	public bool isOutDoor;
	AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();
		if (!source)
			source = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// A state with no case here plays nothing.
	/// </summary>
	public void PlaySound(GameManager.SoundState sound)
	{
		switch (sound)
		{
			case GameManager.SoundState.BUTTONCLICKSOUND:
				play(buttonClickSound);
				break;
			case GameManager.SoundState.GAMEPLAYSOUND:
				SetGamePlaySound();
				break;
			case GameManager.SoundState.GLASS_BREAKING_SOUND:
				play(glassBreakingSound);
				break;
		}
	}

	public void SetGamePlaySound()
	{
		play(isOutDoor ? outdoorGamePlaySound : indoorGamePlaySound);
	}

	void play(AudioClip clip)
	{
		if (UserPrefs.isSoundEnabled && clip)
			source.PlayOneShot(clip);
	}
}
