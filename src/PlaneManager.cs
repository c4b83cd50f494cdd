using UnityEngine;

public class PlaneManager : MonoBehaviour {
	public GameObject[]	tempPlane;

	// Use this for initialization
	void Start () {
		// First plane flies after 2 seconds, then one every 20 seconds.
		InvokeRepeating ("ShowPlane", 2, 20);
	}

	void ShowPlane(){
		int lIndex = Random.Range(0, tempPlane.Length);
		tempPlane[lIndex].SetActive(true);
		tempPlane[lIndex].GetComponent<PlaneLogic>().RunPlane();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
