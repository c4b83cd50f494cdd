/*
 * Draws the smoothed frame time and frame rate in the top-left corner, and quits the application
 * when Escape is held.
 */
using UnityEngine;

public class fps : MonoBehaviour
{
	float deltaTime = 0.0f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This is a moving average with weight 0.1. For example, an average of 0.020 s and a 0.030
		// s frame give 0.021 s.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		// Integer math sets the label height and font size to 2% of the screen height. For
		// example, a height of 1080 gives 21.
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2/100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		
		GUI.Label(rect, text, style);
	}
}
