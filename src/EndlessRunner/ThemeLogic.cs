/*
 * Applies one of three visual themes when the scene starts, then advances a shared static index so
 * the next scene load uses the next theme. Each theme switches on two scenery objects, swaps the
 * base and road materials, and sets the skybox on a camera taken from PlayerController. The theme
 * arrays need at least six objects, three base and road materials and two sky materials.
 * PlayerController.instance must already be assigned when Start runs.
 */
using UnityEngine;

namespace EndlessRunner
{
	public class ThemeLogic : MonoBehaviour 
	{
		public static ThemeLogic instance;

		public GameObject [] tempTheme;
		public GameObject tempBase;
		public GameObject tempRoad;

		public Material [] tempBaseMaterial;
		public Material [] tempRoadMaterial;

		public Material [] tempSkyMaterial;

		void Awake () 
		{
			// Set in Awake so other scripts can reach this component from their own Start.
			instance = this;
		}
		// Use this for initialization
		void Start () 
		{
			InitTheme();

			// The index advances only after the theme is applied, so it cycles 0 -> 1 -> 2 and
			// then wraps from 3 to 0.
			Constant.THEME_INDEX++;

			if(Constant.THEME_INDEX >= 3)
			{
				Constant.THEME_INDEX = 0;
			}

		}
		
		void InitTheme()
		{
			if(Constant.THEME_INDEX == 0)
			{
				tempTheme[0].SetActive(true);
				tempTheme[1].SetActive(true);

				tempBase.GetComponent<MeshRenderer>().material = tempBaseMaterial[0];
				tempRoad.GetComponent<MeshRenderer>().material = tempRoadMaterial[0];
				PlayerController.instance.GetCam(true).GetComponent<Skybox>().material = tempSkyMaterial[1];


			}

			else if(Constant.THEME_INDEX == 1)
			{
				tempTheme[2].SetActive(true);
				tempTheme[3].SetActive(true);

				tempBase.GetComponent<MeshRenderer>().material = tempBaseMaterial[1];
				tempRoad.GetComponent<MeshRenderer>().material = tempRoadMaterial[1];
				PlayerController.instance.GetCam(false).GetComponent<Skybox>().material = tempSkyMaterial[0];
			}

			else
			{
				tempTheme[4].SetActive(true);
				tempTheme[5].SetActive(true);

				tempBase.GetComponent<MeshRenderer>().material = tempBaseMaterial[2];
				tempRoad.GetComponent<MeshRenderer>().material = tempRoadMaterial[2];
				PlayerController.instance.GetCam(true).GetComponent<Skybox>().material = tempSkyMaterial[1];
			}
		}
	
		// Update is called once per frame
		void Update () 
		{
		
		}
	}
}
