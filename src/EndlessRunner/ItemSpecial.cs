/*
 * Scrolls spawned objects toward negative z at normal or nitro speed and destroys them once they
 * fall far behind. A pickup's effect is chosen by matching the prefixes of this object's name and
 * the collider's name. An effect is applied only when the touching car's Enemy has isPlayer set.
 */
using UnityEngine;

namespace EndlessRunner{
	public class ItemSpecial : MonoBehaviour {


		// Use this for initialization
		void Start () {


			// One second after Start, objects whose names start with "Item_" lose the Rigidbody
			// and BoxCollider on this object.
			Invoke ("DetactData",1f);
		}

		void DetactData(){
			
			if (this.name.StartsWith ("Item_")) {
				
				Destroy (transform.GetComponent<Rigidbody> ());
				Destroy (transform.GetComponent<BoxCollider> ());
			}

		}

		// Update is called once per frame
		void Update () {

			if(Constant.isNitroOn){
				// Frame-rate independent, because the distance is speed times deltaTime, so
				// pausing with timeScale 0 also stops the scrolling.
				transform.Translate (-transform.forward * Constant.ScrollNitroSpeed * Time.deltaTime);
			}else
				transform.Translate (-transform.forward * Constant.ScrollSpeed * Time.deltaTime);
				
			// Any object at or behind z = -150 is scheduled for destruction 2 s later.
			if (transform.position.z <= -150)
			{
				Destroy(transform.gameObject, 2f);
			}

		}

		private void OnTriggerEnter(Collider collision){

			// When an Item_ object overlaps an obstacle, the obstacle is hidden and this item's
			// physics is removed right away instead of waiting for the one-second timer.
			if ((this.name.StartsWith("Item_")) && collision.transform.name.StartsWith("Obstacle")){

				collision.transform.GetComponent<ItemObstacle> ().ForceHide ();
				DetactData ();
			}
			else if (collision.transform.name.StartsWith ("Player_Car")) {

				// Like the other pickups, health is taken only by the car whose Enemy is the player.
				if ((transform.name.StartsWith ("Item_Health")) && (collision.transform.GetComponent<Enemy> ().isPlayer)) {
					SoundManager.instance.PlaySfx (SoundManager.instance.audioPower);
					InGameUI.instance.AddHealth ();
					// Deactivated at once so it disappears and cannot be collected twice, then
					// destroyed 5 s later; the other pickups follow the same pattern.
					this.gameObject.SetActive (false);
					Destroy (this.gameObject,5f);

				} else if((transform.name.StartsWith ("Item_Shield")) && (collision.transform.GetComponent<Enemy> ().isPlayer)){
					
					SoundManager.instance.PlaySfx (SoundManager.instance.audioPower);
					PlayerController.instance.tempShield.GetComponent<ShieldEffect> ().ShiledOn (collision.gameObject);
					this.gameObject.SetActive(false);
					Destroy (this.gameObject,5f);
		
				}else if((transform.name.StartsWith ("Item_Nitro")) && (collision.transform.GetComponent<Enemy> ().isPlayer)){

					SoundManager.instance.PlaySfx (SoundManager.instance.audioPower);
					PlayerController.instance.AddNitro ();
					this.gameObject.SetActive(false);
					Destroy (this.gameObject,5f);

				}else if((transform.name.StartsWith ("Item_Invisible")) && (collision.transform.GetComponent<Enemy> ().isPlayer)){

					SoundManager.instance.PlaySfx (SoundManager.instance.audioPower);
					PlayerController.instance.tempShield.GetComponent<ShieldEffect> ().InvisibleOn (collision.gameObject);
					this.gameObject.SetActive(false);
					Destroy (this.gameObject,5f);

				}
			}
		}
	}
}
