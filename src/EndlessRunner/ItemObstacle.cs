/*
 * Obstacle pickups respawn at a lane position and, on contact with the player, either use up the
 * player's shield or end the run. An invisible player passes through without any effect.
 */
using UnityEngine;

namespace EndlessRunner{
	[AddComponentMenu ("CUSTOM / Item Obstacle")]
	public class ItemObstacle : ItemBase 
	{
	    public override void Reset()
	    {
			transform.GetComponent<Enemy> ().ResetHealth ();
	        // Lifts the obstacle so its bottom rests at the parent's local zero height by
	        // offsetting for its half height and the parent's local y.
	        transform.localPosition = new Vector3(RandomPositionX(), (transform.localScale.y / 2) - transform.parent.localPosition.y, 0);
	    }

	    protected override void OnCollisionEnter(Collision collision)
	    {
	        if (collision.IsPlayer())
	        {
				
				// A shielded, visible player loses the shield and the obstacle is hidden, while
				// the run continues.
				if (collision.transform.GetComponent<Enemy> ().isShield && !collision.transform.GetComponent<Enemy> ().isInvisible ) {
					SoundManager.instance.PlaySfx (SoundManager.instance.audioCarAccident);
					collision.transform.GetChild(2).GetComponent<ShieldEffect>().RemoveShield();
					GameDirector.DoEffects("ObstacleHit");
					Hide();
				} else if(!collision.transform.GetComponent<Enemy> ().isShield && !collision.transform.GetComponent<Enemy> ().isInvisible) {
					// An unshielded, visible player has the health bar emptied and dies, and the
					// camera is detached from the car.
					InGameUI.instance.PlayerHealthMeter(0);
					Constant.Player.Death(true);
					PlayerController.instance.CameraDetach();
					SoundManager.instance.PlaySfx(SoundManager.instance.audioCarAccident);
					Hide();
				}
			}
	    }

	    private float RandomPositionX()
	    {
	        // This toggle is shared through Constant, so successive resets alternate between the
	        // player's current x and a random x in [-4.5, 4.5].
	        Constant.SpawnAtPlayerDirection = !Constant.SpawnAtPlayerDirection;
	        return Constant.SpawnAtPlayerDirection ? Constant.Player.transform.position.x : Random.Range(-4.5f, 4.5f);
	    }
		public void ForceHide(){
			Hide ();
		}
	}

}
