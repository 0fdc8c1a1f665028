/*
 * Runs the title intro. On Start, the ninja rect tweens for 2.5 s with an exponential ease-in.
 * After 2.25 s of unscaled time, Update fires the animator's EndIntroLoop trigger once and starts
 * the whiteout. The whiteout waits 0.75 s, fades the white image to opaque and hides the listed
 * objects. It then waits 0.25 s and fades back while the title shrinks from four times to normal
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class IntroPanel : UIPanel {

	public Animator introAnimator;
	public RectTransform ninjaRect;
	public GoKitLiteRectSettings rectSettings;
	public Image whiteOutImage;
	public Image titleImage;
	public List<GameObject> hideAfterWhiteout;

	private float runTime = 0;

	private bool stoppedLoop = false;

	private void Awake()
	{
		stoppedLoop = false;
	}
	
	private void Start()
	{
		GoKitLite.instance.rectTweenTo(ninjaRect, 2.5f, rectSettings, 0, GoKitLiteEasing.Exponential.EaseIn);
	}

	private void Update()
	{
		runTime += Time.unscaledDeltaTime;

		// stoppedLoop keeps the trigger and coroutine from being started again on later frames.
		if (!stoppedLoop && runTime > 2.25f)
		{
			stoppedLoop = true;
			introAnimator.SetTrigger("EndIntroLoop");
			StartCoroutine(StartWhiteout());
		}
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.ShowQuitPopup();
		return true;
	}

	private IEnumerator StartWhiteout()
	{
		float t = 0;
		while (t < 0.75f)
		{
			yield return 0;
			t += Time.unscaledDeltaTime;
		}

		Color startColor = whiteOutImage.color;
		Color endColor = whiteOutImage.color;
		endColor.a = 1;
		
		t = 0;
		while (t < 1)
		{
			whiteOutImage.color = Color.Lerp(startColor, endColor, t);
			yield return 0;
			// A rate of 1.5 makes the fade to white take about 0.67 s.
			t += Time.unscaledDeltaTime * 1.5f;
		}
		whiteOutImage.color = endColor;

		for (int i = 0; i < hideAfterWhiteout.Count; i++){
			hideAfterWhiteout[i].SetActive(false);
		}

		t = 0;
		while (t < .25f)
		{
			yield return 0;
			t += Time.unscaledDeltaTime;
		}
		
		t = 0;
		while (t <= 1)
		{
			whiteOutImage.color = Color.Lerp(endColor, startColor, t);
			// Scale is 3(1 - t) + 1, so t = 0 gives 4, t = 0.5 gives 2.5 and t = 1 gives 1.
			titleImage.rectTransform.localScale = new Vector3(3.0f * (1 - t) + 1, 3.0f * (1 - t) + 1, 3.0f * (1 - t) + 1);
			yield return 0;
			// A rate of 2 makes this fade back and shrink take about 0.5 s; the lines after the
			// loop set the exact end values.
			t += (Time.unscaledDeltaTime * 2);
		}
		
		titleImage.rectTransform.localScale = Vector3.one;
		whiteOutImage.color = startColor;
	}
}
