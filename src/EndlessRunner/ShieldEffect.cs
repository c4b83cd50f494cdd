/*
 * Drives one effect object shared by the shield and invisible powers on the car in tempCar.
 * Switching one on removes the other, sets the matching flag on the car's Enemy component and
 * shows the matching material. At 7 s LostEffect starts pulsing the scale, and at 10 s the off
 * method clears the flag.
 */
using UnityEngine;
namespace EndlessRunner{
	public class ShieldEffect : MonoBehaviour {
		private	Renderer renderer;
		public	Material[] tempMaterial;
		private GameObject tempCar;
		private int	count;
		private Vector3 intialScale;
		public	bool	isOn;
		
		private float scrollSpeed = 0.5f;
		private float TIME = 0.2f;
	  
		void Start() {
			renderer = GetComponent<Renderer>();
			intialScale = transform.localScale;
		}
	  
		void FixedUpdate() {
			if(isOn){
				// While on, the texture scrolls vertically at 0.5 units per second of game time.
				float offset = Time.time * scrollSpeed;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
			}
		}

		public	void	ShiledOn(GameObject temp){
			// tempCar must be set before RemoveInvisible runs, because RemoveInvisible writes to
			// that car's Enemy component.
			tempCar = temp;
			RemoveInvisible();
			CancelInvoke("ShiledOff");
			CancelInvoke("LostEffect");
			tempCar.GetComponent<Enemy>().isShield = true;
			isOn = true;
			gameObject.SetActive(true);
			GetComponent<MeshRenderer>().material = tempMaterial[0];
			Invoke("LostEffect",7);
			Invoke("ShiledOff",10);
		}
		
		public	void	ShiledOff(){
			isOn = false;
			gameObject.SetActive(false);
			tempCar.GetComponent<Enemy>().isShield = false;
		}
		
		public	void	RemoveShield(){
			CancelInvoke("LostEffect");
			CancelInvoke("ShiledOff");
			isOn = false;
			gameObject.SetActive(false);
			tempCar.GetComponent<Enemy>().isShield = false;
		}
		
		public	void	InvisibleOn(GameObject temp){
			tempCar = temp;
			RemoveShield();
			CancelInvoke("InvisibleOff");
			CancelInvoke("LostEffect");
			tempCar.GetComponent<Enemy>().isInvisible = true;
			isOn = true;
			gameObject.SetActive(true);
			GetComponent<MeshRenderer>().material = tempMaterial[1];
			Invoke("LostEffect",7);
			Invoke("InvisibleOff",10);
		}
		
		public	void	InvisibleOff(){
			isOn = false;
			gameObject.SetActive(false);
			tempCar.GetComponent<Enemy>().isInvisible = false;
		}
		
		public	void	RemoveInvisible(){
			CancelInvoke("LostEffect");
			CancelInvoke("InvisibleOff");
			isOn = false;
			gameObject.SetActive(false);
			tempCar.GetComponent<Enemy>().isInvisible = false;
		}
		
		void	LostEffect(){
			// Even counts grow to 1.05× the starting scale and odd counts return to it, with each
			// tween taking 0.2 s. This repeats until isOn is false.
			if(count%2==0){
				iTween.ScaleTo(gameObject,intialScale*1.05f,TIME);
			}else{
				iTween.ScaleTo(gameObject,intialScale,TIME);
			}
			count++;
			if(isOn)
				Invoke ("LostEffect", TIME);
		}
	}
}
