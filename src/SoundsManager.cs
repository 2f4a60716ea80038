/*
 * Plays the game's sound effects and lobby music through AudioSources assigned in the inspector.
 * Every public effect method passes its source to PlayEffect, or to PlayEffectOnce for sounds that
 * can fire many times in a row. Start applies the music setting once. PlayLoobySound can be called
 * again after that setting changes to apply it.
 */
using UnityEngine;

/// <summary>
/// One AudioSource per sound. Effects play while "Exp_status" is 1, the lobby music while
/// "music_status" is 1.
/// </summary>
public class SoundsManager : MonoBehaviour
{
	public static SoundsManager instance;

	public AudioSource buttonAudio;
	public AudioSource brickHitAudio;
	public AudioSource brickExplodeAudio;
	public AudioSource longBrickBlastAudio;
	public AudioSource bombOneAudio;
	public AudioSource bounceAudio;
	public AudioSource laserAudio;
	public AudioSource plusOneAudio;
	public AudioSource hyperHitAudio;
	public AudioSource skullHitAudio;
	public AudioSource clockHitAudio;
	public AudioSource gameOverAudio;
	public AudioSource dailyBonusAudio;
	public AudioSource rushSlotAudio;
	public AudioSource canonLaserAudio;
	public AudioSource loobyAudio;
	public AudioSource SpeechOfElectroAudio;
	public AudioSource minus3Audio;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		PlayLoobySound();
	}

	void PlayEffect(AudioSource audio)
	{
		// PlayerPrefs.GetInt gives 0 for a missing key, so effects stay silent until the flag is
		// saved as 1.
		if (PlayerPrefs.GetInt("Exp_status") == 1)
		{
			audio.Play();
		}
	}

	/// Leaves a sound that is still playing alone.
	void PlayEffectOnce(AudioSource audio)
	{
		// Calling Play on a source that is already playing restarts it, so rapid repeat hits would
		// keep cutting the sound short.
		if (!audio.isPlaying)
		{
			PlayEffect(audio);
		}
	}

	public void PlayButtonAudio() { PlayEffect(buttonAudio); }
	public void PlayBrickHitAudio() { PlayEffect(brickHitAudio); }
	public void PlayBrickExplodeAudio() { PlayEffect(brickExplodeAudio); }
	public void LongBrickBlastSoundOnce() { PlayEffectOnce(longBrickBlastAudio); }
	public void PlayBombOneAudio() { PlayEffect(bombOneAudio); }
	public void PlayBounceAudio() { PlayEffect(bounceAudio); }
	public void PlayLaserAudio() { PlayEffect(laserAudio); }
	public void PlayPlusOneAudio() { PlayEffect(plusOneAudio); }
	public void PlayHyperHitSoundOnce() { PlayEffectOnce(hyperHitAudio); }
	public void PlaySkullHitAudio() { PlayEffect(skullHitAudio); }
	public void ClockHitSoundOnce() { PlayEffectOnce(clockHitAudio); }
	public void PlayGameOverAudio() { PlayEffect(gameOverAudio); }
	public void PlayDailyBounus() { PlayEffect(dailyBonusAudio); }
	public void PlayRushSlot() { PlayEffect(rushSlotAudio); }
	public void CanonLaserStartSound() { PlayEffect(canonLaserAudio); }
	/// <summary>
	/// This stops the sound even when the effects flag is off, so a laser sound started earlier
	/// still ends if effects were switched off in the meantime.
	/// </summary>
	public void CanonLaserStopSound() { canonLaserAudio.Stop(); }

	/// Starts or stops the lobby music as "music_status" says.
	public void PlayLoobySound()
	{
		// A missing key reads as 0, which turns the music off.
		if (PlayerPrefs.GetInt("music_status") == 1)
		{
			// Without this check, calling the method again would restart the track from the
			// beginning.
			if (!loobyAudio.isPlaying)
			{
				loobyAudio.Play();
			}
		}
		else
		{
			loobyAudio.Stop();
		}
	}

	public void StopLoobySound()
	{
		loobyAudio.Stop();
	}
}
