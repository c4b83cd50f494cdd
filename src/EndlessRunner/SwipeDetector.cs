/*
 * Turns a drag of the first touch or the mouse into a swipe direction and slides the shop row with
 * it. Each frame resets the gesture; while ShopSlider has a button press pending, the frame is
 * skipped and any mouse drag is dropped. A drag is measured from where it began. That origin is
 * not reset after a swipe, so holding past the threshold keeps asking for slides, and ShopSlider's
 * input lock spaces them out.
 */
using System;
using UnityEngine;

namespace EndlessRunner
{
	public class SwipeDetector : MonoBehaviour
	{
		public static SwipeDetector instance;

		private Vector3 originalPosition;
		private Gestures currentGesture;
		private Boolean isPress = false;

		private float validInputThresold = 10f;
		public float gestureThresold = 10f;

		private enum Gestures
		{
			None,
			Stationary,
			SwipeRight,
			SwipeLeft,
			SwipeUp,
			SwipeDown
		}

		private void Start ()
		{
			instance = this;
		}


		private void Update ()
		{
			currentGesture = Gestures.None;

			if (!ShopSlider.instance.ReadyToSilde()){
				isPress = false;
				return;
			}

			currentGesture = Gestures.None;
			if (Input.touchCount > 0) {
				HandleTouch (Input.GetTouch (0));
				HandleMovement (currentGesture);
			}
			if (Input.GetMouseButtonDown (0)) {
				isPress = true;
				HandleMouse (0);
			}
			if (Input.GetMouseButtonUp (0)) {
				isPress = false;
				HandleMouse (2);
			}
			if (isPress) {
				HandleMouse (1);
			}
			HandleMovement (currentGesture);
		}

		private void HandleTouch (Touch touch)
		{
			Vector3 delta;
			switch (touch.phase)
			{
			case TouchPhase.Began:
				originalPosition = new Vector3(touch.position.x,touch.position.y,0);
				break;
			case TouchPhase.Moved:
				delta = new Vector3(touch.position.x,touch.position.y,0)- originalPosition;
				if(delta.magnitude > validInputThresold)
				{
					Moved(delta);
				}
				break;
			case TouchPhase.Stationary:
				currentGesture = Gestures.Stationary;
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				currentGesture = Gestures.None;
				break;
			}
		}

		private void HandleMouse(int mode)
		{
			Vector3 delta;
			switch (mode)
			{
			case 0:
				originalPosition = Input.mousePosition;
				break;
			case 1:
				delta = Input.mousePosition - originalPosition;
				if (delta.magnitude > validInputThresold)
				{
					Moved(delta);
				}
				break;
			default:
				currentGesture = Gestures.None;
				break;
			}
		}

		/// <summary>
		/// Past the 10 px dead zone, a delta clear on exactly one axis picks the swipe, while small
		/// or diagonal deltas count as Stationary. For example, (25, 4) gives SwipeRight, (15, 12)
		/// gives Stationary and (-3, -30) gives SwipeDown.
		/// </summary>
		private void Moved(Vector3 delta)
		{
			if (Mathf.Abs(delta.x) <= gestureThresold && Mathf.Abs(delta.y) <= gestureThresold || Mathf.Abs(delta.x)>gestureThresold && Mathf.Abs(delta.y)>gestureThresold) {
				currentGesture = Gestures.Stationary;
			}
			else
				if (delta.x > gestureThresold)
				{
					currentGesture = Gestures.SwipeRight;
				}
				else if (delta.x < -gestureThresold)
				{
					currentGesture = Gestures.SwipeLeft;
				}
				else if (delta.y > gestureThresold)
				{
					currentGesture = Gestures.SwipeUp;
				}
				else if (delta.y < -gestureThresold)
				{
					currentGesture = Gestures.SwipeDown;
				}
		}

		/// <summary>
		/// Right or down swipes call SlideLeft, and left or up swipes call SlideRight. Nothing
		/// happens while the no-coin popup or Constant.EXIT_FLAG is up.
		/// </summary>
		private void HandleMovement(Gestures gesture)
		{
			if(Constant.FLAG_NO_COIN || Constant.EXIT_FLAG){
				return;				
			}
			switch (gesture)
			{
			case Gestures.None:
			case Gestures.Stationary:
				break;
			case Gestures.SwipeRight:
				ShopSlider.instance.SlideLeft ();
				break;
			case Gestures.SwipeLeft:
				ShopSlider.instance.SlideRight ();
				break;
			case Gestures.SwipeUp:
				ShopSlider.instance.SlideRight ();
				break;
			case Gestures.SwipeDown:
				ShopSlider.instance.SlideLeft();
				break;
			}
		}
	}
}
