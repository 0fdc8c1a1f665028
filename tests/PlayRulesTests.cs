/*
 * Drives the game frame by frame through the Util helpers and EngineHost to check the rules
 * beneath a run. Most tests start from Util.Menu(), steer its GameManager by named clicks, swipes
 * and direct calls, then wait with Util.RunUntil for a condition or a time limit. The level test
 * compares LevelManager's predicted infiltration distance with the ground the builder actually
 * lays. The input tests feed hand-built touches through Input.SetTouches one frame at a time. The
 * meter and health tests build their objects by hand. Statics such as LevelManager.tutorialMode,
 * PlayerMissionData.Health and the swipe and jump settings are set directly and then read back.
 */
using System.Collections.Generic;
using System.Reflection;
using Kernys.Bson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules under a run: the built level, the panel stack, input, meters and health.
/// </summary>
public class PlayRulesTests
{
	/// <summary>
	/// Reads a private static field of LevelManager by reflection, passing null as the instance
	/// because the field is static; if the name does not match a field, GetField returns null and
	/// the call throws.
	/// </summary>
	static object LevelStatic(string name)
	{
		return typeof(LevelManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	/// <summary>
	/// Runs one mission of each distinct goal among the Infiltration missions, builds its whole
	/// level by hand and checks that the predicted distance equals the ground laid before the win
	/// section.
	/// </summary>
	[Fact]
	public void InfiltrationWidthPredictionMatchesTheBuiltRun()
	{
		GameManager gm = Util.Menu();
		// The win section's width is read from its BSON resource so it can be taken off the built
		// length: with the next ground position at x 520, the start at 0 and a width of 20, the
		// built distance is 500.
		float winWidth = (float)SimpleBSON.Load(LevelManager.LoadSectionResource("WinSection"))["width"].doubleValue;
		HashSet<int> goals = new HashSet<int>();
		for (int i = 0; i < gm.missionList.missions.Count; i++)
		{
			MissionData mission = gm.missionList.missions[i];
			// HashSet.Add returns false for a goal already seen, so two missions with the same
			// goal are measured only once.
			if (mission.missionType != MissionType.Infiltration || !goals.Add(mission.goal))
			{
				continue;
			}
			gm.MainMenuToShowIntro(0, mission, i, 0);
			// What the ground collector does each time it meets a spawn marker.
			for (int n = 0; n < 100 && !(bool)LevelStatic("m_endLoaded"); n++)
			{
				// The cap of 100 sections keeps a level that never loads its end from looping
				// forever; the comparison below then fails instead.
				LevelManager.SpawnNextSection(new GameObject("SpawnGround"));
			}
			float built = ((Vector3)LevelStatic("nextGroundPos")).x - LevelManager.instance.groundStartPoint.position.x - winWidth;
			// The check uses == with no tolerance, so the prediction and the builder must arrive
			// at exactly the same float.
			Assert.True(LevelManager.InfiltrationDistance == built, "goal " + mission.goal + ": predicted " + LevelManager.InfiltrationDistance + ", built " + built);
			// Quitting after each mission lets the next one build its level from the start.
			gm.InGameQuit();
		}
	}

	/// <summary>
	/// A knock-back leaves its speed on the body into the next run's drop-in, and throws the ninja up to
	/// 11 units back: both must land on ground.
	/// </summary>
	[Fact]
	public void KnockBacksLandOnGround()
	{
		GameManager gm = Util.Menu();
		Ninja ninja = LevelManager.instance.ninja;
		string[] play = { "click MainPanel PlayMission MissionButton1", "click FirstGameControlsPanel CloseButton", "click GamePanel StartPlayingButton" };
		Util.Do(play);
		// Waits until the ninja is past x 4, so the hit below lands during a moving run.
		Assert.True(Util.RunUntil(() => Ninja.NinjaPosition().x > 4f, 5f));
		// With one heart left, this single hit must bring up the continue panel.
		ninja.Damage();
		Assert.True(Util.RunUntil(() => gm.gamePanel.continuePanel.isActiveAndEnabled, 5f), "the last heart's hit did not end the run");
		// Declining the continue leads through the failed panel and the upgrade screen back to the
		// main menu, where the same mission is started again.
		Util.Do("click ContinuePopup NoContinue");
		Assert.True(Util.RunUntil(() => gm.failedPanel.nextButton.activeSelf, 10f));
		Util.Do("click FailedPanel NextButton", "click GameManager UpgradeToMain");
		Util.Do(play);
		// Starts above any ground height, so the first frame's y always replaces it.
		float low = 9f;
		// Records the lowest y until the ninja passes x 25; a value of 0.4 or less means the ninja
		// dropped in below the ground.
		Assert.True(Util.RunUntil(() => { low = Mathf.Min(low, Ninja.NinjaPosition().y); return Ninja.NinjaPosition().x > 25f; }, 10f), "the next run did not pass its first section");
		Assert.True(low > 0.4f, "the next run began off the ground, lowest y " + low);

		// Two hearts, so one hit throws the ninja back without ending the run, as the last
		// assertion checks.
		PlayerMissionData.Health = 2;
		Util.Do("swipe up", "wait 0.25", "swipe up", "wait 0.3");
		ninja.Damage();
		// The lambda always returns false, so RunUntil runs the full 3 seconds and only records
		// the lowest y.
		Util.RunUntil(() => { low = Mathf.Min(low, Ninja.NinjaPosition().y); return false; }, 3f);
		Assert.True(low > 0.4f, "a hit from a double jump landed on collected ground, lowest y " + low);
		Assert.False(gm.gamePanel.continuePanel.isActiveAndEnabled);
	}

	/// <summary>
	/// The pieces the sections place act in a run: the flyer falls to a shuriken or hurts, a cannon fires and its
	/// ball hurts, the paper lantern breaks, the movers move and carry, the goomba turns at the stone lantern, also
	/// as a copy the pool hands out again.
	/// </summary>
	[Fact]
	public void LevelPiecesActInARun()
	{
		GameManager gm = Util.Menu();
		Util.RunOf(gm, "E_Flying1");
		Assert.True(Util.ThrowAt<FlyingEnemy>(), "the flyer did not fall to a shuriken");
		// Exactly one kill is counted for the flyer felled by the shuriken.
		Assert.Equal(1, LevelManager.SoldiersKilled);
		Assert.True(Util.RunUntil(() => Util.Ahead<FlyingEnemy>(8f) != null, 10f));
		Assert.True(Util.RunUntil(() => Util.Ahead<FlyingEnemy>(8f).GetComponent<Rigidbody2D>().velocity.x < 0f, 2f), "the flyer did not set off");
		Assert.True(Util.RunUntil(() => PlayerMissionData.Health == 0, 4f), "the flyer did not hurt");
		// Declines the continue and quits, so every section starts from a fresh run.
		Util.Do("click ContinuePopup NoContinue", "click GameManager InGameQuit");

		Util.RunOf(gm, "E_Cannon1");
		Assert.True(Util.ThrowAt<Lantern>(), "the paper lantern did not break");
		Assert.True(Util.RunUntil(() => Object.FindObjectOfType<CannonBall>() != null, 6f), "the cannon did not fire");
		Assert.True(Util.RunUntil(() => PlayerMissionData.Health == 0, 4f), "the ball did not hurt");
		Util.Do("click ContinuePopup NoContinue", "click GameManager InGameQuit");

		Util.RunOf(gm, "M_CannonFlying1");
		Assert.True(Util.RunUntil(() => Util.Ahead<CannonFlying>(12f) != null, 10f));
		CannonFlying flying = Util.Ahead<CannonFlying>();
		float from = flying.transform.position.x;
		Assert.True(Util.RunUntil(() => Object.FindObjectOfType<CannonBall>() != null, 4f), "the flying cannon did not fire");
		// Within the 4 seconds given for firing, the flying cannon must also have moved more than
		// one unit to the left.
		Assert.True(flying.transform.position.x < from - 1f, "the flying cannon did not fly");
		Util.Do("click GameManager InGameQuit");

		foreach (string section in new string[] { "E_Wood1", "M_WoodProp1" })
		{
			Util.RunOf(gm, section);
			// MovingLantern is a MovingObject as well, so it is excluded to pick a platform that
			// can carry the ninja.
			Assert.True(Util.RunUntil(() => Util.Ahead<MovingObject>(8f) != null && !(Util.Ahead<MovingObject>(8f) is MovingLantern), 10f));
			MovingObject mover = Util.Ahead<MovingObject>();
			float low = mover.transform.position.y;
			Util.Do("swipe up", "wait 0.25", "swipe up");
			Assert.True(Util.RunUntil(() => mover.transform.position.y > low + 0.5f, 3f), section + ": did not move");
			// Landed on it, the ninja goes up or down with it.
			float top = mover.GetComponent<BoxCollider2D>().size.y / 2f;
			int riding = 0;
			float rideFrom = 0f;
			Assert.True(Util.RunUntil(() =>
			{
				// The ninja's feet are taken as 0.5 below its centre, and the mover's top as its
				// centre plus half its collider height; the gap is the distance between them.
				float gap = Ninja.NinjaPosition().y - 0.5f - (mover.transform.position.y + top);
				// Counts consecutive frames with the gap between -0.01 and 0.05; any frame outside
				// that band resets the count to zero.
				riding = gap > -0.01f && gap < 0.05f ? riding + 1 : 0;
				// Keeps the mover's y from the first frame of contact: with contact at y 2.00 and
				// the mover at 2.08 six frames later, the check passes.
				rideFrom = riding == 1 ? mover.transform.position.y : rideFrom;
				return riding >= 6 && Mathf.Abs(mover.transform.position.y - rideFrom) > 0.05f;
			}, 2f), section + ": did not carry the ninja");
			Util.Do("click GameManager InGameQuit");
		}

		Util.RunOf(gm, "M_Goomba2");
		Assert.True(Util.RunUntil(() => Util.Ahead<GoombaEnemy>(9f) != null, 10f));
		GoombaEnemy goomba = Util.Ahead<GoombaEnemy>();
		// The goomba must walk right at first, then turn left while it is still ahead of the
		// ninja.
		Assert.Equal(EnemyMoveDirection.Right, goomba.moveDir);
		Assert.True(Util.RunUntil(() => goomba.moveDir == EnemyMoveDirection.Left, 4f), "the goomba did not turn");
		Assert.True(goomba.transform.position.x > Ninja.NinjaPosition().x);
		// Shot, its copy goes back to the pool, which hands it out again to a later section: there it stands
		// until the ninja comes near, then walks up to its lantern and turns.
		do
		{
			// Each pass must fell a goomba; the loop ends once the tracked object is active again
			// and is the first goomba ahead, so it has come back out of the pool.
			Assert.True(Util.ThrowAt<GoombaEnemy>(), "a goomba did not fall to a shuriken");
		}
		while (!goomba.gameObject.activeInHierarchy || Util.Ahead<GoombaEnemy>(1000f) != goomba);
		float placed = goomba.transform.position.x;
		Assert.Equal(EnemyMoveDirection.Right, goomba.moveDir);
		Assert.True(Util.RunUntil(() => goomba.transform.position.x != placed, 10f), "the goomba handed out again did not walk");
		// The reused goomba must still be less than 9 units ahead when it starts walking, so it
		// waited for the ninja.
		Assert.True(placed - Ninja.NinjaPosition().x < 9f, "the goomba handed out again moved before the ninja came");
		Assert.True(Util.RunUntil(() => goomba.moveDir == EnemyMoveDirection.Left, 4f), "the goomba handed out again did not turn");
		Util.Do("click GameManager InGameQuit");
	}

	[Fact]
	public void PanelStackAndBackKey()
	{
		GameManager gm = Util.Menu();
		Util.Do("click GameManager MainMenuToSettings");
		// Pushing the panel that is already on top, then popping a panel that is not on top, must
		// both leave SettingsPanel on top.
		gm.PushUIPanel(gm.settingsPanel);
		gm.PopUIPanel(gm.askToQuitPanel);
		Assert.Equal("SettingsPanel", Util.Top());
		// Back removes settings from the stack and also hides it.
		Util.Do("back");
		Assert.Equal("MainPanel", Util.Top());
		Assert.False(gm.settingsPanel.gameObject.activeSelf);

		Util.Do("back");
		Assert.Equal("IntroPanel", Util.Top());
		Assert.False(gm.mainPanel.gameObject.activeSelf);
		// On a pushed info panel, back puts AskToQuitPanel on top; a second back hides it and
		// returns to InfoPanel.
		gm.PushUIPanel(gm.infoPanel);
		Util.Do("back");
		Assert.Equal("AskToQuitPanel", Util.Top());
		Util.Do("back");
		Assert.Equal("InfoPanel", Util.Top());
		Assert.False(gm.askToQuitPanel.gameObject.activeSelf);
	}

	/// <summary>
	/// Makes one touch the only input for one frame of Program.FRAME, so each call is one step of a
	/// gesture.
	/// </summary>
	static void Touch(int finger, float x, float y, Vector2 delta, TouchPhase phase)
	{
		Touch t = new Touch();
		t.fingerId = finger;
		t.position = new Vector2(x, y);
		t.deltaPosition = delta;
		t.phase = phase;
		Input.SetTouches(t);
		EngineHost.Frame(Program.FRAME);
	}

	/// <summary>
	/// A finger moved by (cmX, cmY) in four frames and held; returns the input state while held,
	/// then lifts it.
	/// </summary>
	static NinjaInputState Drag(int finger, float x, float cmX, float cmY)
	{
		// Splits the distance into four equal steps in pixels: at 60 pixels per cm, a 3 cm move is
		// four steps of 45 pixels, 180 in all.
		Vector2 step = new Vector2(cmX, cmY) * (Prime31.TouchKitLite.instance.screenPixelsPerCm / 4f);
		Vector2 start = new Vector2(x, Screen.height * 0.5f);
		Touch(finger, start.x, start.y, Vector2.zero, TouchPhase.Began);
		for (int i = 1; i <= 4; i++)
		{
			Touch(finger, start.x + step.x * i, start.y + step.y * i, step, TouchPhase.Moved);
		}
		Vector2 end = start + step * 4;
		// The state is sampled on a stationary frame, after the move and before the lift.
		Touch(finger, end.x, end.y, Vector2.zero, TouchPhase.Stationary);
		NinjaInputState held = NinjaInput.inputState;
		Touch(finger, end.x, end.y, Vector2.zero, TouchPhase.Ended);
		// An extra frame after the lift lets the state settle before the next drag begins.
		EngineHost.Frame(Program.FRAME);
		return held;
	}

	[Fact]
	public void SwipeDetectionAndInputStates()
	{
		GameManager gm = Util.Menu();
		Util.Do("click MainPanel PlayMission MissionButton0", "click GamePanel StartPlayingButton", "click GameManager PauseButton");
		float left = Screen.width * 0.25f, right = Screen.width * 0.75f;

		// By default only the left half reads swipes: 3 cm up jumps, down slides, right attacks; a
		// left swipe, a 1.5 cm swipe, a diagonal and any swipe on the right half all give NONE.
		Assert.Equal(NinjaInputState.PRESSING_JUMP, Drag(1, left, 0f, 3f));
		Assert.Equal(NinjaInputState.NONE, NinjaInput.inputState);
		Assert.Equal(NinjaInputState.PRESSING_SLIDE, Drag(2, left, 0f, -3f));
		Assert.Equal(NinjaInputState.PRESSING_ATTACK, Drag(3, left, 3f, 0f));
		Assert.Equal(NinjaInputState.NONE, Drag(4, left, -3f, 0f));
		Assert.Equal(NinjaInputState.NONE, Drag(5, left, 0f, 1.5f));
		Assert.Equal(NinjaInputState.NONE, Drag(6, left, 2.5f, 2.5f));
		Assert.Equal(NinjaInputState.NONE, Drag(7, right, 0f, 3f));

		// After SetSwipeRightSide, swipes count on the right half and no longer on the left.
		GameManager.SetSwipeRightSide();
		Assert.Equal(NinjaInputState.PRESSING_SLIDE, Drag(8, right, 0f, -3f));
		Assert.Equal(NinjaInputState.NONE, Drag(9, left, 0f, -3f));
		// A tap on the left side attacks while it is held and stops once it is lifted.
		Touch(10, left, 100f, Vector2.zero, TouchPhase.Began);
		Assert.True(NinjaInput.IsInputAttacking());
		Touch(10, left, 100f, Vector2.zero, TouchPhase.Ended);
		EngineHost.Frame(Program.FRAME);
		Assert.False(NinjaInput.IsInputAttacking());
		Touch(11, right, 100f, Vector2.zero, TouchPhase.Began);
		Assert.Equal(NinjaInputState.PRESSING_JUMP, NinjaInput.inputState);
		Touch(11, right, 100f, Vector2.zero, TouchPhase.Ended);
		EngineHost.Frame(Program.FRAME);
		// With jump control 1, a tap on the right no longer jumps.
		DataStorage.SetJumpControl(1);
		Touch(12, right, 100f, Vector2.zero, TouchPhase.Began);
		Assert.Equal(NinjaInputState.NONE, NinjaInput.inputState);
	}

	[Fact]
	public void ShurikenAndSlideMeters()
	{
		// The meters are built on a bare GameObject with Image sliders, with no scene;
		// tutorialMode false gives level-0 capacities on reset.
		Util.Stats();
		LevelManager.tutorialMode = false;
		GameObject go = new GameObject("Meters");
		ShurikenMeter shuriken = go.AddComponent<ShurikenMeter>();
		shuriken.slider = go.AddComponent<Image>();
		SlideMeter slide = go.AddComponent<SlideMeter>();
		slide.slider = new GameObject("SlideBar").AddComponent<Image>();
		shuriken.ResetMeter();
		slide.ResetMeter();

		// Level 0: five stars, one back each second while not firing, the bar in whole stars.
		Assert.Equal(5, Shots(shuriken));
		// A second passes after the failed Fire but before StopFiring, so the meter must stay
		// empty and Fire must still fail.
		EngineHost.Frame(1f);
		Assert.False(shuriken.Fire());
		shuriken.StopFiring();
		EngineHost.Frame(1.5f);
		// After StopFiring, 1.5 s gives back one star, so the fill is 1/5 and not 1.5/5.
		Assert.Equal(0.2f, shuriken.slider.fillAmount, 3);
		Assert.Equal(1, Shots(shuriken));

		// Level 0: one second of slide drains in 0.2 s; a new slide needs a full second back.
		Assert.True(slide.StartSlide());
		EngineHost.Frame(0.1f);
		Assert.True(slide.CanSlide());
		// Halfway through the 0.2 s drain the bar is at half.
		Assert.Equal(0.5f, slide.slider.fillAmount, 3);
		EngineHost.Frame(0.15f);
		Assert.False(slide.CanSlide());
		slide.StopSlide();
		// After 0.5 s of refill a new slide is refused; after 1.1 s in all it is allowed.
		EngineHost.Frame(0.5f);
		Assert.False(slide.StartSlide());
		EngineHost.Frame(0.6f);
		Assert.True(slide.StartSlide());

		// A reset in tutorial mode leaves larger meters, and they keep their size after
		// tutorialMode is turned off again: 17 stars and a slide bar at 1/11 after 2 s.
		LevelManager.tutorialMode = true;
		shuriken.ResetMeter();
		slide.ResetMeter();
		LevelManager.tutorialMode = false;
		Assert.Equal(17, Shots(shuriken));
		Assert.True(slide.StartSlide());
		EngineHost.Frame(2f);
		Assert.Equal(1f / 11f, slide.slider.fillAmount, 3);
	}

	/// <summary>
	/// Fires until Fire returns false and counts the shots that succeeded, so an empty meter gives
	/// 0.
	/// </summary>
	static int Shots(ShurikenMeter meter)
	{
		int shots = 0;
		while (meter.Fire())
		{
			shots++;
		}
		return shots;
	}

	[Fact]
	public void DamageAndHealth()
	{
		ObfuscatedFile file = Util.Stats();
		// The health level must be in the file before Init reads it; level 2 gives 3 hearts.
		file.SetInt("playerHealthLevel_Key", 2);
		PlayerStats.Init(file);
		PlayerMissionData.ResetHealth();
		Assert.Equal(3, PlayerMissionData.Health);
		// Four hits against 3 hearts leave 0, not -1.
		for (int i = 0; i < 4; i++)
		{
			PlayerMissionData.PlayerDamaged(false);
		}
		Assert.Equal(0, PlayerMissionData.Health);
		PlayerMissionData.ResetHealth();
		PlayerMissionData.PlayerDamaged(false);
		Assert.Equal(2, PlayerMissionData.Health);
		// A hit passed true takes health from 2 straight to 0.
		PlayerMissionData.PlayerDamaged(true);
		Assert.Equal(0, PlayerMissionData.Health);
	}
}
