/*
 * Flies a plane sideways at a fixed speed after RunPlane is called. A stunt animation triggers
 * after 4 seconds, and at 15 seconds the plane returns to its starting local position and
 * deactivates.
 */
using UnityEngine;

public class PlaneLogic : MonoBehaviour
{

	private Vector3 intialPos;
	private Animator anim;
	public bool isDirectionLR = false;
	private bool isRun = false;
	private float Speed = 15f;

	void Start ()
	{
		intialPos = this.transform.localPosition;
		anim = this.transform.GetChild (0).GetComponent<Animator> ();
	}

	public void RunPlane ()
	{
		isRun = true;
		Invoke ("DoStunt", 4f);
		Invoke ("StopPlane", 15f);

	}

	void DoStunt ()
	{
		anim.SetTrigger ("Stuant");
	}

	void StopPlane ()
	{
		isRun = false;
		this.transform.localPosition = intialPos;
		this.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isRun)
		{
			if (isDirectionLR)
			{
				// smoothDeltaTime evens out frame-time spikes.
				this.transform.Translate (Vector3.right * Speed * Time.smoothDeltaTime);
			}
			else
			{
				this.transform.Translate (-Vector3.right * Speed * Time.smoothDeltaTime);
			}
		}
	}
}
