using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules under the jobs: the save file, the player's stats, chests and the mission list.
/// </summary>
public class SaveAndStatsTests
{
	[Fact]
	public void SaveFileRoundTripTamperAndMissingKeys()
	{
		Util.Stats();
		DateTime when = new DateTime(2021, 3, 4, 5, 6, 7);
		ObfuscatedFile file = new ObfuscatedFile("t");
		file.SetInt("int", -7);
		// 3 << 40 is 3298534883328, so this value only reads back whole if the bits above 32
		// survive.
		file.SetLong("long", (3L << 40) + 5);
		file.SetFloat("float", 2.5f);
		file.SetBool("bool", true);
		file.SetDateTime("date", when);
		// The comma checks that a separator inside a value is stored and read back unchanged.
		file.SetString("text", "a,b");
		file.SetInt("editedInt", 12);
		file.SetString("editedText", "kept");
		file.Save();
		// Util.Tamper alters the two stored entries after the save; on reading, each must give
		// back the default passed to its getter.
		Util.Tamper("t", "editedInt");
		Util.Tamper("t", "editedText");

		ObfuscatedFile read = new ObfuscatedFile("t");
		Assert.Equal(-7, read.GetInt("int"));
		Assert.Equal((3L << 40) + 5, read.GetLong("long"));
		Assert.Equal(2.5f, read.GetFloat("float"));
		Assert.True(read.GetBool("bool"));
		Assert.Equal(when, read.GetDateTime("date", DateTime.MinValue));
		Assert.Equal("a,b", read.GetString("text"));
		Assert.Equal(4, read.GetInt("editedInt", 4));
		Assert.Equal("default", read.GetString("editedText", "default"));
		// A missing key returns the default passed to its getter, for every type.
		Assert.Equal(9, read.GetInt("missing", 9));
		Assert.Equal("none", read.GetString("missing", "none"));
		Assert.Equal(when, read.GetDateTime("missing", when));
	}

	[Fact]
	public void UpgradeBuyTooLittleGoldMaxLevelAndClampedSavedLevel()
	{
		Util.Stats();
		ObfuscatedFile file = new ObfuscatedFile("t");
		// A saved level of 50 is brought down to the maximum on Init.
		file.SetInt("playerHealthLevel_Key", 50);
		PlayerStats.Init(file);
		Assert.Equal(PlayerStats.PlayerHealthMaxLevel(), PlayerStats.PlayerHealthLevel);
		Assert.True(PlayerStats.IsPlayerHealthMaxLevel());
		PlayerStats.PlayerGoldIncrement(1000);
		// Levelling up at the maximum leaves both the level and the 1000 gold unchanged.
		PlayerStats.PlayerHealthLevelUp();
		Assert.Equal(PlayerStats.PlayerHealthMaxLevel(), PlayerStats.PlayerHealthLevel);
		Assert.Equal(1000, PlayerStats.PlayerGold);

		List<int> prices = Resources.Load<UpgradableItem>("Upgrades/SlidePowerup").upgradePrices;
		// Brings gold to one below the first slide price: with a price of 300, the increment is
		// -701 and the gold 299.
		PlayerStats.PlayerGoldIncrement(prices[0] - 1 - 1000);
		Assert.False(PlayerStats.PlayerSlideLevelUp());
		Assert.Equal(0, PlayerStats.PlayerSlideLevel);
		Assert.Equal(prices[0] - 1, PlayerStats.PlayerGold);
		PlayerStats.PlayerGoldIncrement(1);
		// The exact price buys the level and leaves 0 gold; the price then moves to the list's
		// next entry.
		Assert.True(PlayerStats.PlayerSlideLevelUp());
		Assert.Equal(1, PlayerStats.PlayerSlideLevel);
		Assert.Equal(0, PlayerStats.PlayerGold);
		Assert.Equal(prices[1], PlayerStats.PlayerSlidePrice());
	}

	[Fact]
	public void ExperienceLevelsAndBarBounds()
	{
		GameManager gm = Util.Menu();
		List<int> steps = Resources.Load<UpgradableItem>("Upgrades/ExperienceLevels").upgradePrices;
		Image bar = gm.mainPanel.experienceSlider;

		// One point below steps[1] is still level 0, and after the click the bar shows (steps[1] -
		// 1) / steps[1], such as 0.99 when steps[1] is 100.
		PlayerStats.ExperiencePointsIncrement(steps[1] - 1);
		Assert.Equal(0, PlayerStats.GetExperienceLevel());
		Util.Do("click GameManager PlayButton");
		Assert.Equal((steps[1] - 1f) / steps[1], bar.fillAmount, 3);
		PlayerStats.ExperiencePointsIncrement(1);
		Assert.Equal(1, PlayerStats.GetExperienceLevel());
		Assert.Equal(steps[1], PlayerStats.GetExperienceNextMin());
		Assert.Equal(steps[2], PlayerStats.GetExperienceNextMax());
		// At exactly steps[1] the level becomes 1 and the bar restarts at 0.
		Util.Do("click GameManager PlayButton");
		Assert.Equal(0f, bar.fillAmount);

		// Well past the last step, the level stops at the last index, the next maximum reads 0 and
		// the bar stays between 0 and 1.
		PlayerStats.ExperiencePointsIncrement(steps[steps.Count - 1] * 2);
		Util.Do("click GameManager PlayButton");
		Assert.Equal(steps.Count - 1, PlayerStats.GetExperienceLevel());
		Assert.Equal(0, PlayerStats.GetExperienceNextMax());
		Assert.InRange(bar.fillAmount, 0f, 1f);
	}

	[Fact]
	public void ChestWaitAndOpenCost()
	{
		ObfuscatedFile file = Util.Stats();
		// Slot 4 opens 12 minutes from now and costs 3; slot 3's time has already passed, so it
		// costs 0.
		file.SetString("chest4_time", DateTime.Now.AddMinutes(12).ToString());
		file.SetInt("chest4_timerOn", 1);
		file.SetInt("chest4_type", (int)ChestAwardType.CHEST_LEVEL_2);
		file.SetString("chest3_time", DateTime.Now.AddMinutes(-10).ToString());
		file.SetInt("chest3_timerOn", 1);
		file.SetInt("chest3_type", (int)ChestAwardType.CHEST_LEVEL_1);
		PlayerStats.Init(file);
		Assert.Equal(3, GameManager.GetChestOpenCost(3));
		Assert.Equal(0, GameManager.GetChestOpenCost(2));
		Assert.True(ChestManager.ChestSlotAvailable());

		PlayerStats.UpdateChestData(0, ChestAwardType.CHEST_TUTORIAL, false);
		PlayerStats.UpdateChestData(1, ChestAwardType.CHEST_LEVEL_1, false);
		PlayerStats.UpdateChestData(2, ChestAwardType.CHEST_LEVEL_2, false);
		// Waits of 1, 10 and 30 minutes cost 1, 2 and 6.
		Assert.Equal(1, PlayerStats.GetChestData(0).WaitTimeInMinutes);
		Assert.Equal(10, PlayerStats.GetChestData(1).WaitTimeInMinutes);
		Assert.Equal(30, PlayerStats.GetChestData(2).WaitTimeInMinutes);
		Assert.Equal(1, GameManager.GetChestOpenCost(0));
		Assert.Equal(2, GameManager.GetChestOpenCost(1));
		Assert.Equal(6, GameManager.GetChestOpenCost(2));
		// With slots 0 to 4 all holding chests, no slot is free.
		Assert.False(ChestManager.ChestSlotAvailable());

		// Starting the timer puts the available time about 10 minutes ahead, and the cost stays at
		// 2.
		PlayerStats.StartChestTimer(1);
		Assert.True(PlayerStats.GetChestData(1).TimerOn);
		Assert.InRange((PlayerStats.GetChestData(1).ChestAvailableTime - DateTime.Now).TotalMinutes, 9.9, 10.0);
		Assert.Equal(2, GameManager.GetChestOpenCost(1));
	}

	[Fact]
	public void ChestAwardTypeFollowsMissionAndLevel()
	{
		GameManager gm = Util.Menu();
		List<int> steps = Resources.Load<UpgradableItem>("Upgrades/ExperienceLevels").upgradePrices;
		// Mission 0 gives the tutorial chest; mission 4 gives the level-1 chest at no experience
		// and the level-2 chest at steps[2].
		int[] missions = { 0, 4, 4 };
		int[] experience = { 0, 0, steps[2] };
		ChestAwardType[] types = { ChestAwardType.CHEST_TUTORIAL, ChestAwardType.CHEST_LEVEL_1, ChestAwardType.CHEST_LEVEL_2 };
		int[] waits = { 1, 10, 30 };
		for (int i = 0; i < 3; i++)
		{
			// Adds the difference, which may be negative, so experience lands exactly on the
			// target.
			PlayerStats.ExperiencePointsIncrement(experience[i] - PlayerStats.ExperiencePoints);
			gm.MainMenuToShowIntro(0, gm.missionList.missions[missions[i]], missions[i], 0);
			Util.Do("click GamePanel StartPlayingButton");
			// Each won run places its chest in slot i, with its timer off.
			gm.GameOverWon();
			Assert.True(Util.RunUntil(() => gm.winPanel.gameObject.activeSelf, 3f));
			Assert.Equal(types[i], PlayerStats.GetChestData(i).ChestType);
			Assert.Equal(waits[i], PlayerStats.GetChestData(i).WaitTimeInMinutes);
			Assert.False(PlayerStats.GetChestData(i).TimerOn);
			gm.InGameQuit();
		}
	}

	[Fact]
	public void ChestGivesOnlyLockedShurikensElseAGem()
	{
		GameManager gm = Util.Menu();
		int count = ShurikenManager.shurikenList.shurikens.Count;
		// Every shuriken except the last is unlocked, so a shuriken reward can only give that one.
		for (int id = 0; id < count - 1; id++)
		{
			ShurikenManager.UnlockNewShuriken(id);
		}
		int seed = 0;
		while (new System.Random(seed).Next(0, 6) != (int)CHEST_REWARD.SHURIKEN_1)
		{
			seed++;
		}

		PlayerStats.UpdateChestData(0, ChestAwardType.CHEST_LEVEL_1, false);
		// The seed found above is set before each opening, so both openings draw the same reward.
		UnityEngine.Random.InitState(seed);
		gm.OpenChestButton(0, 0);
		Assert.Equal(count, PlayerStats.GetUnlockedShurikenCount());
		Assert.Contains(count - 1, PlayerStats.GetUnlockedShurikens());
		Assert.Equal(ChestAwardType.CHEST_EMPTY, PlayerStats.GetChestData(0).ChestType);

		int gems = PlayerStats.PlayerGems;
		int gold = PlayerStats.PlayerGold;
		// With every shuriken already unlocked, the same draw gives one gem instead, adds no gold
		// and shows the one-gem reward text.
		PlayerStats.UpdateChestData(0, ChestAwardType.CHEST_LEVEL_1, false);
		UnityEngine.Random.InitState(seed);
		gm.OpenChestButton(0, 0);
		Assert.Equal(count, PlayerStats.GetUnlockedShurikenCount());
		Assert.Equal(gems + 1, PlayerStats.PlayerGems);
		Assert.Equal(gold, PlayerStats.PlayerGold);
		Assert.Equal(string.Format(Language.Get("CHEST_REWARD_GEMS"), 1), gm.openChestPanel.rewardText.text);
	}

	[Fact]
	public void UnlockedShurikenListParsing()
	{
		ObfuscatedFile file = Util.Stats();
		// Spaces are trimmed, "x" and the empty entry are dropped, the second 2 is dropped, and 99
		// is kept.
		file.SetString("shuriken_list", "2, 4,x,2,,99");
		file.SetInt("shuriken_cur", 77);
		PlayerStats.Init(file);
		Assert.Equal(new List<int> { 2, 4, 99 }, PlayerStats.GetUnlockedShurikens());

		// The saved current id of 77 gives way to 0, and 0 is added to the end of the unlocked
		// list.
		ShurikenManager.Initialize();
		Assert.Equal(0, ShurikenManager.GetShuriken().id);
		Assert.Equal(new List<int> { 2, 4, 99, 0 }, PlayerStats.GetUnlockedShurikens());
		for (int i = 0; i < 20; i++)
		{
			// Random draws give only 1 or 3, never an id that is already unlocked.
			Assert.Contains(ShurikenManager.GetRandomShurikenID(), new[] { 1, 3 });
		}

		PlayerStats.Save(file);
		// Saved as one comma-joined string, with no spaces and in list order.
		Assert.Equal("2,4,99,0", file.GetString("shuriken_list"));
		Assert.Equal(0, file.GetInt("shuriken_cur"));
	}

	[Fact]
	public void MissionIndexWrapsPastTheList()
	{
		Util.Stats();
		MissionList list = Resources.Load<MissionList>("Missions/MissionList");
		int n = list.missions.Count;
		Assert.True(n > 200);
		Assert.Equal(n - 1, list.GetMissionAtIndex(n - 1));
		// Past the end of the list the index wraps to 200 and then stays between 200 and n - 1.
		Assert.Equal(200, list.GetMissionAtIndex(n));
		for (int i = n; i < n * 6; i += 7)
		{
			Assert.InRange(list.GetMissionAtIndex(i), 200, n - 1);
		}

		// A list of 200 missions or fewer starts over from its first.
		MissionList small = ScriptableObject.CreateInstance<MissionList>();
		small.missions = list.missions.GetRange(0, 3);
		// Runs on a task with a 2-second wait, so a call that never returns fails the test; on a
		// 3-mission list, index 7 gives 1, that is 7 mod 3.
		System.Threading.Tasks.Task<int> index = System.Threading.Tasks.Task.Run(() => small.GetMissionAtIndex(7));
		Assert.True(index.Wait(2000), "the index never came back");
		Assert.Equal(1, index.Result);
	}
}
