using UnityEngine;

namespace EndlessRunner
{
	/// <summary>
	/// Holds the pooled obstacles as its children. At a steady interval one hidden obstacle is shown
	/// and reset into a lane.
	/// </summary>
	public class ItemSpawner : MonoBehaviour
	{
		public float DELAY = 2f;

		void Start()
		{
			InvokeRepeating("Spawn", DELAY, DELAY);
		}

		void Spawn()
		{
			int count = 0;
			ItemBase[] tempHidden = new ItemBase[transform.childCount];
			for (int i = 0; i < transform.childCount; i++)
			{
				ItemBase tempItem = transform.GetChild(i).GetComponent<ItemBase>();
				if (tempItem != null && !tempItem.gameObject.activeSelf)
				{
					tempHidden[count++] = tempItem;
				}
			}
			if (count == 0)
			{
				return;
			}
			ItemBase tempSpawn = tempHidden[Random.Range(0, count)];
			tempSpawn.gameObject.SetActive(true);
			tempSpawn.Reset();
		}
	}
}
