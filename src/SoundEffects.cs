/*
 * Each named static helper reads one clip field from the shared soundList instance and hands it to
 * PlaySoundFX, which plays it through that instance's cached AudioSource. Because the helpers
 * dereference soundList first, they can be called only after some SoundEffects has run Awake.
 */
using UnityEngine;

/// <summary>
/// Sound effect clips, played one-shot through the AudioSource on the same object. The last one
/// to wake is reached through the static soundList.
/// </summary>
public class SoundEffects : MonoBehaviour
{
	public static SoundEffects soundList;

	/// <summary>
	/// A clip left unassigned in the inspector is skipped by PlaySoundFX rather than played.
	/// </summary>
	public AudioClip buttonPress;
	public AudioClip upgradeSFX;
	public AudioClip coinHitGround;
	public AudioClip coinCollect;
	public AudioClip stoneLanternBreak;
	public AudioClip lanternPop;
	public AudioClip bridgeBreak;
	public AudioClip winFanfare;
	public AudioClip powerupPickup;
	public AudioClip enemyBounceOff;
	public AudioClip goombaDeath;
	public AudioClip flyingGoombaDeath;
	public AudioClip starThrow;
	public AudioClip starThrowHeatSeeking;
	public AudioClip starHitsWall;
	public AudioClip shrineEnter;
	public AudioClip scrollCollect;
	public AudioClip jump;
	public AudioClip jumpLand;
	public AudioClip ninjaSlideStart;
	public AudioClip ninjaDive;
	public AudioClip ninjaDamaged;
	public AudioClip ninjaLost;
	public AudioClip lightning;
	public AudioClip levelUp;
	public AudioClip cannonFire;

	private AudioSource m_audioSource;

	void Awake()
	{
		soundList = this;
		// Looked up once here so each play skips a GetComponent call.
		m_audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// A missing clip plays nothing.
	/// </summary>
	public static void PlaySoundFX(AudioClip clip)
	{
		if (clip == null)
		{
			return;
		}
		// PlayOneShot lets overlapping effects mix on the one source instead of cutting each other
		// off.
		soundList.m_audioSource.PlayOneShot(clip);
	}

	public static void PlayJump()
	{
		PlaySoundFX(soundList.jump);
	}

	public static void PlayJumpLand()
	{
		PlaySoundFX(soundList.jumpLand);
	}

	/// <summary>
	/// Homing stars have their own throw sound.
	/// </summary>
	public static void PlayStarThrow(bool heatSeeking)
	{
		PlaySoundFX(heatSeeking ? soundList.starThrowHeatSeeking : soundList.starThrow);
	}

	public static void PlayNinjaLost()
	{
		PlaySoundFX(soundList.ninjaLost);
	}

	public static void PlayNinjaDamaged()
	{
		PlaySoundFX(soundList.ninjaDamaged);
	}

	public static void PlayLanternPop()
	{
		PlaySoundFX(soundList.lanternPop);
	}

	public static void PlayGoombaDeath()
	{
		PlaySoundFX(soundList.goombaDeath);
	}

	public static void PlayFlyingGoombaDeath()
	{
		PlaySoundFX(soundList.flyingGoombaDeath);
	}

	public static void PlayCoinCollect()
	{
		PlaySoundFX(soundList.coinCollect);
	}

	public static void PlayBridgebreak()
	{
		PlaySoundFX(soundList.bridgeBreak);
	}
}
