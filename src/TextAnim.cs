/*
 * Pulses this object's scale between 1 and 0.75 forever, one 0.5 s tween per step, by reinvoking
 * Animate.
 */
using UnityEngine;

public class TextAnim : MonoBehaviour
{

	private int COUNT = 0;

	private float MAX = 1f;
	private float MIN = 0.75f;
	private float TIME = 0.5f;

	private void Start ()
	{
		Animate ();
	}

	private void Animate ()
	{
		if (COUNT % 2 == 0) {
			iTween.ScaleTo (gameObject, new Vector3 (MAX, MAX, MAX), TIME);
		} else {
			iTween.ScaleTo (gameObject, new Vector3 (MIN, MIN, MIN), TIME);
		}
		COUNT++;
		Invoke ("Animate", TIME);
	}

}
