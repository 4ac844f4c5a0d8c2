/*
 * Uses three AudioSources on one object: the existing one for looping music, plus two it adds for
 * one-shot effects and a looping running clip. PlaySound reads GameManager's current SoundState.
 * The four mute states store the switches in PlayerPrefs and apply them again. RUNNING and
 * MUTERUNNING start and stop the run loop, NONE does nothing, and every other state plays sounds
 * at the state's integer value as a one-shot.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Plays the music and the clip of GameManager's current SoundState. The first AudioSource on this object is the music.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioClip[] sounds;
	public AudioClip[] preySounds;

	AudioSource music;
	AudioSource effects;
	AudioSource run;
	bool isSoundOff;
	bool isMusicOff;

	/// <summary>
	/// The two added sources exist only after Awake, and setMusicAndSound and PlaySound depend on
	/// them.
	/// </summary>
	void Awake()
	{
		music = GetComponent<AudioSource>();
		effects = gameObject.AddComponent<AudioSource>();
		run = gameObject.AddComponent<AudioSource>();
		run.loop = true;
	}

	void Start()
	{
		music.loop = true;
		music.Play();
	}

	public void setMusicAndSound()
	{
		isSoundOff = PlayerPrefs.GetBool("isSoundOff");
		isMusicOff = PlayerPrefs.GetBool("isMusicOff");
		music.mute = isMusicOff;
		effects.mute = isSoundOff;
		run.mute = isSoundOff;
	}

	public void PlaySound()
	{
		GameManager.SoundState state = SingeltonBase<GameManager>.Instance.GetSoundState();
		switch (state)
		{
		case GameManager.SoundState.MUTESOUND:
			// Each mute case changes one switch and passes along the cached value of the other, so
			// toggling sound keeps the music setting.
			saveSwitches(true, isMusicOff);
			break;
		case GameManager.SoundState.UNMUTESOUND:
			saveSwitches(false, isMusicOff);
			break;
		case GameManager.SoundState.MUTEMUSIC:
			saveSwitches(isSoundOff, true);
			break;
		case GameManager.SoundState.UNMUTEMUSIC:
			saveSwitches(isSoundOff, false);
			break;
		case GameManager.SoundState.RUNNING:
			// sounds is indexed by the enum's integer value, so its order must follow SoundState.
			run.clip = sounds[(int)state];
			run.Play();
			break;
		case GameManager.SoundState.MUTERUNNING:
			run.Stop();
			break;
		case GameManager.SoundState.NONE:
			break;
		default:
			// When sound is off the one-shot is skipped entirely, not just muted.
			if (!isSoundOff)
				effects.PlayOneShot(sounds[(int)state]);
			break;
		}
	}

	public void PlayPreySound(int i)
	{
		if (!isSoundOff)
			effects.PlayOneShot(preySounds[i]);
	}

	void saveSwitches(bool soundOff, bool musicOff)
	{
		PlayerPrefs.SetBool("isSoundOff", soundOff);
		PlayerPrefs.SetBool("isMusicOff", musicOff);
		PlayerPrefs.Flush();
		setMusicAndSound();
	}
}
