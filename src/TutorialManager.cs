using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the first-launch tutorial in a level: one step per move (jump, double jump, slide, dive,
/// shuriken), each loading its own section with only that move's Ninja gate open. A step ends
/// when the ninja runs past the section's TutoralItem; it starts over when the ninja dies or when
/// its slide or shuriken target was left whole.
/// </summary>
public static class TutorialManager
{
	private const int STEP_DOUBLE_JUMP = 1;
	private const int STEP_SLIDE = 2;
	private const int STEP_DIVE = 3;
	private const int STEP_SHURIKEN = 4;

	/// <summary>
	/// Section resources under Resources/LevelData, one per step.
	/// </summary>
	private static readonly string[] m_sections =
	{
		"Tutorial_Jump", "Tutorial_DoubleJump", "Tutorial_Slide", "Tutorial_Dive", "Tutorial_Shuriken"
	};

	private static readonly string[] m_instructionKeys =
	{
		"TUTORIAL_JUMP", "TUTORIAL_DOUBLE_JUMP", "TUTORIAL_SLIDE", "TUTORIAL_DIVE", "TUTORIAL_SHURIKEN"
	};

	private static readonly string[] m_events =
	{
		GPGSIds.event_tutorial_step_0, GPGSIds.event_tutorial_step_0_a, GPGSIds.event_tutorial_step_1,
		GPGSIds.event_tutorial_step_2, GPGSIds.event_tutorial_step_3
	};

	/// <summary>
	/// Set while the slide step runs; a BreakableObject broken in tutorial mode clears it.
	/// </summary>
	public static bool slideRepeat;
	/// <summary>
	/// Set while the shuriken step runs; a MovingLantern broken in tutorial mode clears it.
	/// </summary>
	public static bool shurikenRepeat;

	private static int m_step;
	/// <summary>
	/// Counts started runs; a run that is no longer the latest stops at its next frame.
	/// </summary>
	private static int m_run;

	public static void StartTutorialSequence()
	{
		m_step = 0;
		Run(0f);
	}

	/// <summary>
	/// Called by LevelManager.EndMission when the ninja dies in tutorial mode: the current step
	/// starts over after a short pause.
	/// </summary>
	public static void ResetTutorial()
	{
		Run(0.5f);
	}

	private static void Run(float delay)
	{
		m_run++;
		CoroutineHelper.ExecuteCoroutine(DoTutorial(m_run, delay));
	}

	private static IEnumerator DoTutorial(int run, float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		while (m_step < m_sections.Length)
		{
			if (run != m_run)
			{
				yield break;
			}

			Vector3 goal = LoadStep();

			while (!Passed(goal))
			{
				yield return null;

				if (run != m_run)
				{
					yield break;
				}
			}

			// A target left whole repeats the step.
			if ((m_step == STEP_SLIDE && slideRepeat) || (m_step == STEP_SHURIKEN && shurikenRepeat))
			{
				continue;
			}

			GRGooglePlayEvents.SubmitEvent(m_events[m_step], 1);
			m_step++;
		}

		FinishTutorial();
	}

	/// <summary>
	/// The ninja has passed the item when it is beyond it, beside or above it. One that falls past
	/// below it (into a pit) has not, and dies instead.
	/// </summary>
	private static bool Passed(Vector3 goal)
	{
		Vector3 ninjaPos = Ninja.NinjaPosition();
		return ninjaPos.x > goal.x && ninjaPos.y > goal.y - 1f;
	}

	/// <summary>
	/// Opens only the step's gate, restarts the ninja on the step's section and shows its
	/// instruction. Returns the position of the section's TutoralItem.
	/// </summary>
	private static Vector3 LoadStep()
	{
		Ninja.tutorialCanDoubleJump = m_step == STEP_DOUBLE_JUMP;
		Ninja.tutorialCanSlide = m_step == STEP_SLIDE;
		Ninja.tutorialCanDive = m_step == STEP_DIVE;
		Ninja.tutorialCanFire = m_step == STEP_SHURIKEN;

		slideRepeat = m_step == STEP_SLIDE;
		shurikenRepeat = m_step == STEP_SHURIKEN;

		PlayerMissionData.ResetGoldCount();
		PlayerMissionData.ResetHealth();

		LevelManager.instance.ResetForTutorial();
		LevelManager.AddNewSection(LevelManager.LoadSectionResource(m_sections[m_step]));

		CameraFollow.SetCameraActive(true);
		MusicManager.PlayInGameMusic();
		Time.timeScale = 1f;

		GameManager.instance.tutorialGamePanel.ShowInstruction(Language.Get(m_instructionKeys[m_step]));

		// The section's TutoralItem lies after its obstacle; the furthest one counts if it holds
		// several.
		TutoralItem[] items = Object.FindObjectsOfType(typeof(TutoralItem)) as TutoralItem[];
		Vector3 goal = items[0].transform.position;
		for (int i = 1; i < items.Length; i++)
		{
			if (items[i].transform.position.x > goal.x)
			{
				goal = items[i].transform.position;
			}
		}

		return goal;
	}

	/// <summary>
	/// Opens every move again, marks the tutorial played and goes to the main menu.
	/// </summary>
	private static void FinishTutorial()
	{
		Ninja.tutorialCanDoubleJump = true;
		Ninja.tutorialCanSlide = true;
		Ninja.tutorialCanDive = true;
		Ninja.tutorialCanFire = true;

		slideRepeat = false;
		shurikenRepeat = false;
		LevelManager.tutorialMode = false;

		LevelManager.EndLevel();

		DataStorage.SetTutorialPlayed();
		GameManager.MenuFromTutorial();
	}
}
