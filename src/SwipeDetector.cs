/*
 * Detects single-finger swipes from TouchKitLite touches on the left half, the right half or the
 * whole screen, and raises onSwipeDetected with the direction and finger id. Update follows one
 * active finger: a new touch, or any tracked touch after a completed swipe, records a start point.
 * Later frames call checkForSwipeCompletion, which rules out directions the finger moves against
 * and reports the first remaining direction whose travel in centimetres exceeds _minimumDistance
 * while the cross-axis drift stays under _allowedVariance.
 */
using UnityEngine;
using Prime31;

public class SwipeDetector : MonoBehaviour {

    public SwipeDetectScreen swipeDetectScreen = SwipeDetectScreen.Left;
	public float _minimumDistance = 2;
	public float _allowedVariance = 1.5f;
    public SwipeDirection _swipesToDetect = SwipeDirection.All;
    /// <summary>
    /// Starts true, so the first qualifying touch is treated as a swipe start even if its phase is
    /// not Began.
    /// </summary>
    private bool _didCompleteDetection = true;

	private int _activeTouchID = -1;
	private SwipeDirection completedSwipeDirection;

	private Vector2 _startPoint;

	// state management variables
	private SwipeDirection _swipeDetectionState;

	public event System.Action<SwipeDirection,int> onSwipeDetected;

	void Update()
	{
		var touchCount = TouchKitLite.instance.liveTouches.Count;
		if( touchCount == 0 )
		{
			_activeTouchID = -1;
			return;
		}

		var didUpdateTouch = false;

		for( var i = 0; i < touchCount; i++ )
		{
			var touch = TouchKitLite.instance.liveTouches[i];

			// first check for an active touch. if this one doesnt match, skip it
			if( _activeTouchID != -1 && _activeTouchID != touch.fingerId )
				continue;

            if(swipeDetectScreen == SwipeDetectScreen.Left) {
                if(touch.position.x > Screen.width * 0.5f) {
                    continue;
                }
            }
            else if(swipeDetectScreen == SwipeDetectScreen.Right) {
                if(touch.position.x < Screen.width * 0.5f) {
                    continue;
                }
            }


			var started = false;
			started = touch.phase == TouchPhase.Began;

            // After a completed swipe, the next qualifying touch restarts detection from its
            // current position without waiting for a new press.
            if (_didCompleteDetection) {
                started = true;
            }

			if( started ) // allow new begin without other execution like _activeTouchID begin
			{
				_swipeDetectionState = _swipesToDetect;
				_startPoint = touch.position;
				_didCompleteDetection = false;
				_activeTouchID = touch.fingerId;
            }
			else if( touch.fingerId == _activeTouchID )
			{				
				if( !_didCompleteDetection && checkForSwipeCompletion( touch ) )
				{
					_didCompleteDetection = true;
					if( onSwipeDetected != null )
						onSwipeDetected( completedSwipeDirection, _activeTouchID );
					_activeTouchID = -1;
				}
				else
				{
					// The candidate set is reset whenever a frame ends without a swipe, so a
					// direction ruled out in one frame is allowed again in the next.
					_swipeDetectionState = _swipesToDetect;
				}
            }

            if (_activeTouchID == touch.fingerId) {
                didUpdateTouch = true;
            }
        }

		// If the tracked finger has lifted or left the watched half, the next touch may become the
		// active one.
		if( !didUpdateTouch )
			_activeTouchID = -1;
	}


	private bool checkForSwipeCompletion( TKLTouch touch )
	{
		if( touch.deltaPosition.x > 0 )
			_swipeDetectionState &= ~SwipeDirection.Left;

		if( touch.deltaPosition.x < 0 )
			_swipeDetectionState &= ~SwipeDirection.Right;

		if( touch.deltaPosition.y < 0 )
			_swipeDetectionState &= ~SwipeDirection.Up;

		if( touch.deltaPosition.y > 0 )
			_swipeDetectionState &= ~SwipeDirection.Down;


		// Distances are measured from the start point in centimetres; for example, 300 pixels at
		// 118 pixels per cm is about 2.5 cm, which passes the default 2 cm minimum.
		var deltaX = Mathf.Abs( _startPoint.x - touch.position.x ) / TouchKitLite.instance.screenPixelsPerCm;
		var deltaY = Mathf.Abs( _startPoint.y - touch.position.y ) / TouchKitLite.instance.screenPixelsPerCm;

		// now that we have a direction we need to lock down specific directions. to do that we split the swipe into
		// vertical and horizontal
		if( deltaX > deltaY )
		{
			// left
			if( ( _swipeDetectionState & SwipeDirection.Left ) != 0 && deltaX > _minimumDistance )
			{
				// A swipe that is long enough but drifts too far sideways rules that direction out
				// instead of completing.
				if( deltaY < _allowedVariance )
				{
					completedSwipeDirection = SwipeDirection.Left;
					return true;
				}
				else
				{
					_swipeDetectionState &= ~SwipeDirection.Left;
                }
			}

			// right
			if( ( _swipeDetectionState & SwipeDirection.Right ) != 0 && deltaX > _minimumDistance )
			{
				if( deltaY < _allowedVariance )
				{
					completedSwipeDirection = SwipeDirection.Right;
					return true;
				}
				else
				{
					_swipeDetectionState &= ~SwipeDirection.Right;
				}
			}
		}
		else
		{
			// up
			if( ( _swipeDetectionState & SwipeDirection.Up ) != 0 && deltaY > _minimumDistance )
			{
				if( deltaX < _allowedVariance )
				{
					completedSwipeDirection = SwipeDirection.Up;
					return true;
				}
				else
				{
					_swipeDetectionState &= ~SwipeDirection.Up;
				}
			}

			// down
			if( ( _swipeDetectionState & SwipeDirection.Down ) != 0 && deltaY > _minimumDistance )
			{
				if( deltaX < _allowedVariance )
				{
					completedSwipeDirection = SwipeDirection.Down;
					return true;
				}
				else
				{
					_swipeDetectionState &= ~SwipeDirection.Down;
				}
			}
		}

		return false;
	}
}
