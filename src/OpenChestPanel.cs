using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what an opened chest gave; next goes to the main menu, or to the upgrade screen centred
/// on a newly unlocked shuriken.
/// </summary>
public class OpenChestPanel : UIPanel
{
	public Text rewardText;
	public Image shurikenImage;

	private int m_shurikenId = -1;

	/// <summary>
	/// shurikenId is -1 unless the chest unlocked a shuriken.
	/// </summary>
	public void SetChestReward(CHEST_REWARD chestReward, int shurikenId)
	{
		m_shurikenId = shurikenId;
		shurikenImage.gameObject.SetActive(false);

		switch (chestReward)
		{
			case CHEST_REWARD.COINS_10:
				rewardText.text = string.Format(Language.Get("CHEST_REWARD_COINS"), 10);
				break;
			case CHEST_REWARD.COINS_50:
				rewardText.text = string.Format(Language.Get("CHEST_REWARD_COINS"), 50);
				break;
			case CHEST_REWARD.COINS_500:
				rewardText.text = string.Format(Language.Get("CHEST_REWARD_COINS"), 500);
				break;
			case CHEST_REWARD.GEMS_1:
				rewardText.text = string.Format(Language.Get("CHEST_REWARD_GEMS"), 1);
				break;
			case CHEST_REWARD.GEMS_10:
				rewardText.text = string.Format(Language.Get("CHEST_REWARD_GEMS"), 10);
				break;
			case CHEST_REWARD.SHURIKEN_1:
				rewardText.text = Language.Get("CHEST_REWARD_SHURIKEN");
				shurikenImage.gameObject.SetActive(true);
				shurikenImage.overrideSprite = ShurikenManager.GetShuriken(shurikenId).shurikenAnimation.sprites[0];
				break;
		}
	}

	public void NextButton()
	{
		if (m_shurikenId != -1)
		{
			GameManager.instance.ChestOpenToUpgrade(m_shurikenId);
		}
		else
		{
			GameManager.instance.OpenChestPanelToMainButton();
		}
	}

	public override bool BackButtonPressed()
	{
		NextButton();
		return true;
	}
}
