using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings screen, also used as the first-game controls panel. Each Text shows the current
/// choice; a text the panel lacks (the controls panel has fewer rows) is left out.
/// </summary>
public class SettingsPanel : UIPanel
{
	/// <summary>
	/// PlayerPrefs key for sound: 1 means muted, a missing key reads as 0, so sound is on by default.
	/// </summary>
	private const string SOUND_KEY = "sound_key";
	private const string SIGNED_IN_KEY = "socialSignedIn";

	public Text swipeText;
	public Text musicText;
	public Text soundText;
	public Text jumpText;
	public Text signInText;

	private bool m_shownSignedIn;

	private void Awake()
	{
		// Applies the kept sound choice when the scene loads.
		AudioListener.volume = PlayerPrefs.GetInt(SOUND_KEY) == 0 ? 1f : 0f;
	}

	private void OnEnable()
	{
		ShowChoices();
	}

	private void Update()
	{
		// Sign-in answers later, so the sign-in row follows the live state.
		if (signInText != null && m_shownSignedIn != SocialManager.IsSignedIn())
		{
			ShowChoices();
		}
	}

	private void ShowChoices()
	{
		if (swipeText != null)
		{
			int swipeKey = PlayerPrefs.GetInt(GameManager.SWIPE_KEY);
			if (swipeKey == 1)
			{
				swipeText.text = Language.Get("SETTINGS_SWIPE_RIGHT");
			}
			else if (swipeKey == 2)
			{
				swipeText.text = Language.Get("SETTINGS_SWIPE_ONLY");
			}
			else
			{
				swipeText.text = Language.Get("SETTINGS_SWIPE_LEFT");
			}
		}

		if (musicText != null)
		{
			musicText.text = Language.Get(MusicManager.IsMusicMuted() ? "SETTINGS_MUSIC_OFF" : "SETTINGS_MUSIC_ON");
		}

		if (soundText != null)
		{
			soundText.text = Language.Get(AudioListener.volume > 0 ? "SETTINGS_SOUND_ON" : "SETTINGS_SOUND_OFF");
		}

		if (jumpText != null)
		{
			// 0 lets a tap jump; any other value leaves jumping to swipes.
			jumpText.text = Language.Get(DataStorage.jumpControlSetting == 0 ? "SETTINGS_JUMP_TAP" : "SETTINGS_JUMP_SWIPE");
		}

		m_shownSignedIn = SocialManager.IsSignedIn();
		if (signInText != null)
		{
			signInText.text = Language.Get(m_shownSignedIn ? "SETTINGS_SIGN_OUT" : "SETTINGS_SIGN_IN");
		}
	}

	public void SwipeLeftSide()
	{
		GameManager.SetSwipeLeftSide();
		ShowChoices();
	}

	public void SwipeRightSide()
	{
		GameManager.SetSwipeRightSide();
		ShowChoices();
	}

	public void SwipeOnly()
	{
		GameManager.SetSwipeOnly();
		ShowChoices();
	}

	public void ToggleMusic()
	{
		MusicManager.MuteMusic(!MusicManager.IsMusicMuted());
		ShowChoices();
	}

	public void ToggleSound()
	{
		bool soundOn = AudioListener.volume > 0;
		AudioListener.volume = soundOn ? 0f : 1f;
		PlayerPrefs.SetInt(SOUND_KEY, soundOn ? 1 : 0);
		ShowChoices();
	}

	public void JumpControlTap()
	{
		DataStorage.SetJumpControl(0);
		ShowChoices();
	}

	public void JumpControlSwipe()
	{
		DataStorage.SetJumpControl(1);
		ShowChoices();
	}

	/// <summary>
	/// Signs in when signed out, else signs out and stops the sign-in retry on launch.
	/// </summary>
	public void ToggleSignIn()
	{
		if (SocialManager.IsSignedIn())
		{
			GameManager.instance.SocialSignOut();
			PlayerPrefs.SetInt(SIGNED_IN_KEY, 0);
		}
		else
		{
			SocialManager.SignIn();
		}
		ShowChoices();
	}

	public void CloseButton()
	{
		if (this == GameManager.instance.firstGameControlsPanel)
		{
			GameManager.instance.FirstGameControlSelected();
		}
		else
		{
			GameManager.instance.CloseSettingPanel();
		}
	}

	public override bool BackButtonPressed()
	{
		CloseButton();
		return true;
	}
}
