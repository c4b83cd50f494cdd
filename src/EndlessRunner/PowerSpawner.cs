/*
 * Schedules power-up pickups with Unity Invoke timers. Awake starts the health chain, and
 * FirstPower picks one of shield, invisible or nitro to arrive early. Each Init method spawns its
 * prefab at x = 2 or -2, parents it to the spawner and re-invokes itself, so each chain repeats
 * until a Stop method cancels it.
 */
using UnityEngine;
namespace EndlessRunner{
	public class PowerSpawner : MonoBehaviour {
	
		
		public static PowerSpawner instance;
		public GameObject[]	prefabPower;
		/// <summary>
		/// Seconds between spawns of each kind. FIRST replaces the first delay of the one power
		/// that FirstPower picks.
		/// </summary>
		public float DELAY_HEALTH = 15f;
		public float DELAY_SHIELD = 20f;
		public float DELAY_INVISIBLE = 25f;
		public float DELAY_NITRO = 30f;
		public float FIRST = 6f;
		public bool	isHealthFlag;
		public bool	isShieldFlag;
	
		void Awake(){
			instance = this;
			isHealthFlag = false;
			FirstPower();
			Invoke ("InitHealth", DELAY_HEALTH);
		}

		void FirstPower(){
			// Random.Range with ints excludes the upper bound, so lFlag is 0, 1 or 2. For example,
			// 1 sends invisible at 6 s, shield at 20 s and nitro at 30 s.
			int lFlag = Random.Range(0,3);
			switch(lFlag){
			case 0: //Shield
				Invoke ("InitShield", FIRST);
				Invoke ("InitInvisible", DELAY_INVISIBLE);
				Invoke ("InitNitro", DELAY_NITRO);
				break;
			case 1: //Invisible
				Invoke ("InitShield", DELAY_SHIELD);
				Invoke ("InitInvisible", FIRST);
				Invoke ("InitNitro", DELAY_NITRO);
				break;
			case 2: //Nitro
				Invoke ("InitShield", DELAY_SHIELD);
				Invoke ("InitInvisible", DELAY_INVISIBLE);
				Invoke ("InitNitro", FIRST);
				break;
			}
		}
		
		public void Stop(){
			// Cancels every pending Invoke on this component, which ends all four chains at once,
			// health included.
			CancelInvoke ();
		}
		
		public void InitHealth(){
					// The result is 0 or 1. A 0 places the pickup at x = 2 and a 1 at x = -2,
					// while y and z come from the spawner.
					int lRandom = Random.Range(0,2);
					GameObject lPower = Instantiate(prefabPower[0],transform.position,prefabPower[0].transform.rotation);
					if(lRandom%2==0){
						lPower.transform.position = new Vector3(2,transform.position.y,transform.position.z);
					}else{
						lPower.transform.position = new Vector3(-2,transform.position.y, transform.position.z);
					}
					
					// The pickup is parented after its world position is set, so it keeps that
					// spot and then moves with the spawner.
					lPower.transform.parent = transform;
			Invoke ("InitHealth", DELAY_HEALTH);
		}
		
		public void StopHealth(){
			CancelInvoke ("InitHealth");
		}
		
		
		public void InitShield(){
					int lRandom = Random.Range(0,2);
					GameObject lPower = Instantiate(prefabPower[1],transform.position,prefabPower[1].transform.rotation);
					if(lRandom%2==0){
						lPower.transform.position = new Vector3(2,transform.position.y,transform.position.z);
					}else{
						lPower.transform.position = new Vector3(-2,transform.position.y, transform.position.z);
					}
					
					lPower.transform.parent = transform;
			Invoke ("InitShield", DELAY_SHIELD);
		}
		
		public void StopShield(){
			CancelInvoke ("InitShield");
		}
		
		public void InitInvisible(){
					int lRandom = Random.Range(0,2);
					// Invisible uses prefabPower[3] and nitro uses prefabPower[2], so the array
					// needs four entries.
					GameObject lPower = Instantiate(prefabPower[3],transform.position,prefabPower[3].transform.rotation);
					if(lRandom%2==0){
						lPower.transform.position = new Vector3(2,transform.position.y,transform.position.z);
					}else{
						lPower.transform.position = new Vector3(-2,transform.position.y, transform.position.z);
					}
					
					lPower.transform.parent = transform;
			Invoke ("InitInvisible", DELAY_INVISIBLE);
		}
		
		public void StopInvisible(){
			CancelInvoke ("InitInvisible");
		}
		
		public void InitNitro(){
					int lRandom = Random.Range(0,2);
					GameObject lPower = Instantiate(prefabPower[2],transform.position,prefabPower[2].transform.rotation);
					if(lRandom%2==0){
						lPower.transform.position = new Vector3(2,transform.position.y,transform.position.z);
					}else{
						lPower.transform.position = new Vector3(-2,transform.position.y, transform.position.z);
					}
					
					lPower.transform.parent = transform;
			Invoke ("InitNitro", DELAY_NITRO);
		}

		public void StopNitro(){
			CancelInvoke ("InitNitro");
		}
	}
}
