/*
 * Keeps one background-music AudioSource behind static methods. The first instance to Awake
 * becomes the singleton, and its Awake restores the saved mute choice. Every static call needs
 * that Awake to have run first, because the source is stored only there.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	private const string MUSIC_KEY = "music_key";

    public AudioClip menuMusic;
    public AudioClip inGameMusic;
    public AudioClip inGameFastMusic;

    private static MusicManager instance;
    private static AudioSource m_audioSource;

	void Awake()
	{
		if( instance == null )
		{
            instance = this;

            m_audioSource = GetComponent<AudioSource>();
            // Music is excluded from the global AudioListener volume.
            m_audioSource.ignoreListenerVolume = true;

			// A missing key reads as 0, so music starts unmuted.
			bool mute = PlayerPrefs.GetInt(MUSIC_KEY ) == 0 ? false : true;
			MuteMusic (mute);

		}
	}

	public static void MuteMusic(bool mute)
	{
		m_audioSource.mute = mute;
		// Each call also stores the choice as 1 or 0 for the next launch.
		PlayerPrefs.SetInt( MUSIC_KEY, mute ? 1 : 0 );
	}

	public static bool IsMusicMuted()
	{
		return (m_audioSource.mute);
	}

	public static void StopMusic()
	{
		m_audioSource.Stop ();
	}

	public static void PlayInGameMusic()
	{
		PlayMusic( instance.inGameMusic );
	}

	public static void PlayFastInGameMusic()
	{
		PlayMusic( instance.inGameFastMusic );
	}

	public static void PlayMenuMusic()
	{
		PlayMusic (instance.menuMusic);
	}

	private static void PlayMusic( AudioClip music )
	{
		// If the requested clip is already assigned and playing, nothing happens, so repeated
		// calls don't restart it. A changed clip starts at once, and a stopped copy of the same
		// clip is started again.
		if (m_audioSource.clip != music) {
			m_audioSource.clip = music;
			m_audioSource.Play ();
		} else if (!m_audioSource.isPlaying) {
			m_audioSource.Play ();
		}
	}
}
