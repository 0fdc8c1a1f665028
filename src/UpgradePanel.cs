/*
 * Upgrade screen with five UpgradeButtons, for the shuriken, slide, health, seeker and magnet
 * upgrades. Each Increment method asks PlayerStats to level up that track; on success it redraws
 * every button, blinks the new pip, plays the upgrade sound and reports a Play Games event and an
 * analytics event. Buttons are also redrawn on enable and, while the panel is enabled, whenever
 * PlayerStats.OnCoinGemChanged fires. The help methods show a localized title and help text
 * through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : UIPanel
{
	int m_healthLevel;

    [SerializeField]
    public UpgradeButton shurikenButton;

    [SerializeField]
	public UpgradeButton slideButton;

	[SerializeField]
	public UpgradeButton healthButton;

	[SerializeField]
	public UpgradeButton pickupSeekerButton;

	[SerializeField]
	public UpgradeButton pickupMagnetButton;

    public GameObject exitButton;
    public GameObject nextButton;

    public LoadShurikenButtons buttonLoader;

    public UpgradeAnimation upgradeAnimation;

        // If something needs to happen on bootup, like set buttons based on levels, do that here
	void OnEnable ()
	{
        // Any animation still active from an earlier blink is hidden before the buttons are
        // redrawn.
        upgradeAnimation.gameObject.SetActive(false);

        UpdateAllButtons();

        // Subscribed here and removed in OnDisable, so price colours follow gold changes only
        // while the panel is shown, and a disabled panel is not called.
        PlayerStats.OnCoinGemChanged += UpdateAllButtons;
    }

    void OnDisable()
    {
        PlayerStats.OnCoinGemChanged -= UpdateAllButtons;
    }

    /// <summary>
    /// Price colours depend on gold, so all five buttons are redrawn, not only the one that was
    /// upgraded.
    /// </summary>
    void UpdateAllButtons()
    {
        // Each button gets its level, maximum level and price from the matching PlayerStats
        // members.
        shurikenButton.UpdateText(PlayerStats.PlayerShurikenLevel,
                PlayerStats.PlayerShurikenMaxLevel(),
                PlayerStats.PlayerShurikenPrice());

        slideButton.UpdateText(PlayerStats.PlayerSlideLevel,
            PlayerStats.PlayerSlideMaxLevel(),
            PlayerStats.PlayerSlidePrice());

        healthButton.UpdateText(PlayerStats.PlayerHealthLevel,
            PlayerStats.PlayerHealthMaxLevel(),
            PlayerStats.PlayerHealthPrice());

        pickupMagnetButton.UpdateText(PlayerStats.PickupMagnetLevel,
            PlayerStats.PickupMagnetMaxLevel(),
            PlayerStats.PickupMagnetPrice());

        pickupSeekerButton.UpdateText(PlayerStats.PickupSeekerLevel,
            PlayerStats.PickupSeekerMaxLevel(),
            PlayerStats.PickupSeekerPrice());
    }

    public void EnterFromGame(bool fromGame, int shurikenID)
    {
        // A shurikenID of -1 means no particular shuriken: the list centers on the current one
        // from ShurikenManager, without animation.
        bool playAnim = true;

        if (shurikenID == -1)
        {
            shurikenID = ShurikenManager.GetShuriken().id;
            playAnim = false;
        }

        buttonLoader.UpdateShurikenList();
        buttonLoader.CenterOnShuriken(shurikenID, playAnim);

        // Arriving from a game shows the Next button instead of the Exit button.
        exitButton.SetActive(!fromGame);
        nextButton.SetActive(fromGame);
    }

    public void IncrementShurikenLevel()
    {
        //Update shuriken strength
        if (PlayerStats.IsPlayerShurikenMaxLevel() == false)
        {
            // The max-level check comes first, but PlayerShurikenLevelUp can still fail; only a
            // success redraws, animates, plays the sound and reports events.
            if (PlayerStats.PlayerShurikenLevelUp() == true)
            {
                // The redraw must come before BlinkNewBar, which reads the level stored by
                // UpdateText to pick the pip to blink.
                this.UpdateAllButtons();
                this.shurikenButton.BlinkNewBar(this.upgradeAnimation);
                SoundEffects.PlaySoundFX(SoundEffects.soundList.upgradeSFX);

                // Each track has a fixed event ID and analytics name, and each successful upgrade
                // adds one to the event.
                GRGooglePlayEvents.SubmitEvent("PLAY_GAMES_EVENT_ID_SHURIKEN", 1);
                AnalyticsManager.UpgradeEvent("Shuriken");
            }
        }
    }

    public void IncrementSlideLevel()
    {
        //Update slide strength
        if (PlayerStats.IsPlayerSlideMaxLevel() == false)
        {
            // Same sequence as IncrementShurikenLevel, for the slide track.
            if (PlayerStats.PlayerSlideLevelUp() == true)
            {
                this.UpdateAllButtons();
                this.slideButton.BlinkNewBar(this.upgradeAnimation);
                SoundEffects.PlaySoundFX(SoundEffects.soundList.upgradeSFX);

                GRGooglePlayEvents.SubmitEvent("PLAY_GAMES_EVENT_ID_SLIDE", 1);
                AnalyticsManager.UpgradeEvent("Slide");
            }
        }
    }

    public void IncrementHealthLevel()
    {
        //Update health strength
        if (PlayerStats.IsPlayerHealthMaxLevel() == false)
        {
            if (PlayerStats.PlayerHealthLevelUp() == true)
            {
                this.UpdateAllButtons();
                this.healthButton.BlinkNewBar(this.upgradeAnimation);
                SoundEffects.PlaySoundFX(SoundEffects.soundList.upgradeSFX);

                GRGooglePlayEvents.SubmitEvent("PLAY_GAMES_EVENT_ID_HEALTH", 1);
                AnalyticsManager.UpgradeEvent("Health");
            }
        }
    }

    public void IncrementSeekerPickup()
    {
        //Update pickup seeker strength
        if (PlayerStats.IsPickupSeekerMaxLevel() == false)
        {
            if (PlayerStats.PickupSeekerLevelUp() == true)
            {
                this.UpdateAllButtons();
                this.pickupSeekerButton.BlinkNewBar(this.upgradeAnimation);
                SoundEffects.PlaySoundFX(SoundEffects.soundList.upgradeSFX);

                GRGooglePlayEvents.SubmitEvent("PLAY_GAMES_EVENT_ID_SEEKER", 1);
                AnalyticsManager.UpgradeEvent("Seeker");
            }
        }
    }

    public void IncrementMagnetPickup()
    {
        //Update pickup magnet strength
        if (PlayerStats.IsPickupMagnetMaxLevel() == false)
        {
            if (PlayerStats.PickupMagnetLevelUp() == true)
            {
                this.UpdateAllButtons();
                this.pickupMagnetButton.BlinkNewBar(this.upgradeAnimation);
                SoundEffects.PlaySoundFX(SoundEffects.soundList.upgradeSFX);

                GRGooglePlayEvents.SubmitEvent("PLAY_GAMES_EVENT_ID_MAGNET", 1);
                AnalyticsManager.UpgradeEvent("Magnet");
            }
        }
    }

    public override bool BackButtonPressed()
    {
        // Always returns true after asking GameManager to move from the upgrade screen to the main
        // screen.
        GameManager.instance.UpgradeToMain();
        return true;
    }

    public void ShowShurikenHelp()
    {
        // Each help method uses a LEVEL key as the title and a HELP key as the body, both looked
        // up through Language.Get.
        GameManager.instance.ShowPowerUpInfo(Language.Get("UPGRADE_SHURIKEN_LEVEL"), Language.Get("UPGRADE_SHURIKEN_HELP"));
    }

    public void ShowSlideHelp()
    {
        GameManager.instance.ShowPowerUpInfo(Language.Get("UPGRADE_SLIDE_LEVEL"), Language.Get("UPGRADE_SLIDE_HELP"));
    }

    public void ShowHealthHelp()
    {
        GameManager.instance.ShowPowerUpInfo(Language.Get("UPGRADE_HEALTH_LEVEL"), Language.Get("UPGRADE_HEALTH_HELP"));
    }

    public void ShowSeekerHelp()
    {
        GameManager.instance.ShowPowerUpInfo(Language.Get("UPGRADE_SEEKER_LEVEL"), Language.Get("UPGRADE_SEEKER_HELP"));
    }

    public void ShowMagnetHelp()
    {
        GameManager.instance.ShowPowerUpInfo(Language.Get("UPGRADE_MAGNET_LEVEL"), Language.Get("UPGRADE_MAGNET_HELP"));
    }
}
