/*
 * Pulses two child stars of a car. Start finds them under child 0's child 0 and hides them, so it
 * must run before StarStart or StarStop. StarStart cancels running loops, shows both stars and
 * starts two Invoke loops that every 0.5 s alternate between growing with a +45° turn and
 * shrinking to 0.1 with a -45° turn; StarStop cancels and hides.
 */
using UnityEngine;

public class StarLogic : MonoBehaviour
{

	public static StarLogic instance;

	private GameObject[] tempStar;

	private int INDEX_1 = 0;
	private int INDEX_2 = 1;

	private float DELAY = 0.5f;
	private float ANGLE = 45f;


	private void Start ()
	{
		instance = this;
		tempStar = new GameObject[2];
		tempStar [0] = transform.GetChild (0).GetChild (0).GetChild (0).gameObject;
		tempStar [1] = transform.GetChild (0).GetChild (0).GetChild (1).gameObject;
		tempStar [0].SetActive(false);
		tempStar [1].SetActive(false);
	}

	public void StarStart(){
		CancelInvoke ("StarOne");
		CancelInvoke ("StarTwo");
		// Star one starts even (grow) and star two odd (shrink), so they pulse out of step.
		INDEX_1 = 0;
		INDEX_2 = 1;
		tempStar [0].SetActive(true);
		tempStar [1].SetActive(true);
		Invoke ("StarOne", DELAY);
		Invoke ("StarTwo", DELAY);
	}

	public void StarStop(){
		CancelInvoke ("StarOne");
		CancelInvoke ("StarTwo");
		tempStar [0].SetActive(false);
		tempStar [1].SetActive(false);
	}

	private void StarOne(){
		if (INDEX_1 % 2 == 0) {
			iTween.ScaleTo(tempStar[0], new Vector3(1f, 1f, 1f), DELAY);
			iTween.RotateTo(tempStar[0], iTween.Hash ("rotation", new Vector3 (0f, 0f, ANGLE), "time", DELAY));
		} else {
			iTween.ScaleTo(tempStar[0], new Vector3(.1f, .1f, .1f), DELAY);
			iTween.RotateTo(tempStar[0], iTween.Hash ("rotation", new Vector3 (0f, 0f, -ANGLE), "time", DELAY));
		}
		INDEX_1++;
		Invoke ("StarOne", DELAY);
	}

	private void StarTwo(){
		if (INDEX_2 % 2 == 0) {
			iTween.ScaleTo(tempStar[1], new Vector3(0.7f, 0.7f, 0.7f), DELAY);
			iTween.RotateTo(tempStar[1], iTween.Hash ("rotation", new Vector3 (0f, 0f, ANGLE), "time", DELAY));
		} else {
			iTween.ScaleTo(tempStar[1], new Vector3(.1f, .1f, .1f), DELAY);
			iTween.RotateTo(tempStar[1], iTween.Hash ("rotation", new Vector3 (0f, 0f, -ANGLE), "time", DELAY));
		}
		INDEX_2++;
		Invoke ("StarTwo", DELAY);
	}
}
