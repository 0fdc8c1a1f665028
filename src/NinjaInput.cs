/*
 * Turns touches into static input state: inputState for swipes and taps, and attackPressed for a
 * held attack touch. Init must be called before use; it subscribes Swipe to the detector and
 * resets the state, and each call adds another subscription. In Left mode, swipes drive everything
 * and a right swipe attacks. In the other modes, the half of the screen where a touch started
 * decides whether it holds attack or taps to jump.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

[RequireComponent(typeof(Ninja))]
public class NinjaInput : MonoBehaviour
{
	public SwipeDetector swipeDetector;
	public static NinjaInputState inputState;
	public static bool attackPressed;
	
	static int swipeTouchID = -1; // the id of the touch used for swiping
	static int attackTouchID = -1; // used to store the id of the touch to track the button state
	
	SwipeDetectScreen swipeDetectScreen;
	private static NinjaInput _instance;
	
	void Awake()
	{
		_instance = this;
	}
	
	public void Init()
	{
		swipeDetector.onSwipeDetected += Swipe;
		inputState = NinjaInputState.NONE;

        attackPressed = false;
		SetSwipeType(SwipeDetectScreen.Left);
	}

	public void SetSwipeType(SwipeDetectScreen type)
	{
		swipeDetectScreen = type;
		swipeDetector.swipeDetectScreen = type;
	}

	void Update ()
	{
		int numTouches = TouchKitLite.instance.liveTouches.Count;
	
		if(numTouches == 0)
		{
			inputState = NinjaInputState.NONE;
		}	
	
		// In Left mode only the first live touch is checked, so its release clears the state even
		// while another finger is still down.
		if(inputState != NinjaInputState.NONE && swipeDetectScreen == SwipeDetectScreen.Left)
		{		
			TKLTouch t = TouchKitLite.instance.liveTouches[0];
			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				inputState = NinjaInputState.NONE;
			}
		}	
	
		if (swipeDetectScreen != SwipeDetectScreen.Left)
		{
			for(int i=0;i<numTouches;i++)
			{
				TKLTouch touch = TouchKitLite.instance.liveTouches[i];
			
				// The side is judged by where the touch started, so a touch dragged across the
				// middle keeps its role.
				if(IsAttackScreenSide(touch.startPosition.x))
				{
					// A new touch starts an attack only while no attack is held. Its finger id is
					// stored so that only that finger's release clears attackPressed. Starting an
					// attack also clears any swipe state.
					if(!attackPressed && touch.phase == TouchPhase.Began)
					{
						attackPressed = true;
						attackTouchID = touch.fingerId;
						inputState = NinjaInputState.NONE;
					}
					else
					{
						if( touch.fingerId == attackTouchID)
						{
							if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								attackPressed = false;
							}
						}	
					}
				}
				else
				{
					// With jump control 0, a touch that begins on the other half jumps at once.
					if (DataStorage.jumpControlSetting == 0 && touch.phase == TouchPhase.Began)
					{
						inputState = NinjaInputState.PRESSING_JUMP;
					}

				}
				
			
				// Releasing the finger that made the last swipe ends the swipe action.
				if(swipeTouchID == touch.fingerId)
				{
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						inputState = NinjaInputState.NONE;
					}	
				}
			}	
		}
	
	}
	
	/// <summary>
	/// Left mode puts attack on the right half and Right mode on the left half. On a 1080-wide
	/// screen in Left mode, for example, x above 540 counts. Any other mode has no attack side.
	/// </summary>
	bool IsAttackScreenSide(float xPos)
	{
		if (swipeDetectScreen == SwipeDetectScreen.Left)
		{
			if (xPos > Screen.width*0.5f)
			{
				return true;
			}
		}
		else if (swipeDetectScreen == SwipeDetectScreen.Right)
		{
			if (xPos < Screen.width*0.5f)
			{
				return true;
			}
		}
		
		return false;
	}
	
	void Swipe (SwipeDirection swipeDirection, int fingerID)
	{
		swipeTouchID = fingerID;
		if(swipeDirection == SwipeDirection.Up)
		{
			inputState = NinjaInputState.PRESSING_JUMP;
		}	
		else if(swipeDirection == SwipeDirection.Down)
		{
			inputState = NinjaInputState.PRESSING_SLIDE;
		}	
		else if(swipeDirection == SwipeDirection.Right && swipeDetectScreen == SwipeDetectScreen.Left)
		{
			inputState = NinjaInputState.PRESSING_ATTACK;
		}		
	}
	
	public static bool IsInputAttacking()
	{
		if(inputState == NinjaInputState.PRESSING_ATTACK || attackPressed)
		{
			return true;
		}
		return false;
	}
}
