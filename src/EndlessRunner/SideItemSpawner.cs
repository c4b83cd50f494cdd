/*
 * Spawns a random tempBlock prefab at this object's position, parented to it, from 0.01 s after
 * Start, rescheduling itself by Invoke until Stop cancels it.
 */
using UnityEngine;

namespace EndlessRunner
{
	public class SideItemSpawner : MonoBehaviour
	{

		[SerializeField] private bool m_showDebug = false;
		[SerializeField] private bool isLeft = false;
		public GameObject[] tempBlock;


		private float DELAY=1f;


		private void Start ()
		{
			Invoke ("Init", 0.01f);
		}

		private void Init ()
		{
			InvokeSpawn ();
		}

		public void Stop ()
		{
			CancelInvoke ("InvokeSpawn");
		}

		private void InvokeSpawn ()
		{
		
			// Nitro shortens the gap to 60%: a SIDE_DELAY of 2 gives 1.2 s.
			if(Constant.isNitroOn){
				DELAY = Constant.SIDE_DELAY * (0.6f);
			}else{
				DELAY = Constant.SIDE_DELAY;
			}

			int randVal = Random.Range (0, tempBlock.Length);
			GameObject enemy = GameObject.Instantiate (tempBlock [randVal], transform.position, tempBlock [randVal].transform.rotation);
			
			enemy.transform.parent = transform;
			Invoke ("InvokeSpawn", DELAY);
		}
	}

}
