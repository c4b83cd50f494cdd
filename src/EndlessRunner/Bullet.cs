using UnityEngine;

namespace EndlessRunner
{
	/// <summary>
	/// A player bullet hurts enemy cars and an enemy bullet hurts the player; the bullet is gone
	/// after a hit.
	/// </summary>
	public class Bullet : MonoBehaviour
	{
		public float hitCount = 20f;

		private void OnTriggerEnter(Collider collider)
		{
			Enemy tempEnemy = collider.GetComponent<Enemy>();
			if (tempEnemy == null)
			{
				return;
			}
			if ((name == "PLAYER_BULLET" && !tempEnemy.isPlayer) || (name == "AI_BULLET" && tempEnemy.isPlayer))
			{
				tempEnemy.DamagEnemy(hitCount);
				SoundManager.instance.PlaySfx(SoundManager.instance.audioBulletHit);
				Destroy(gameObject);
			}
		}
	}
}
