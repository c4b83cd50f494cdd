/*
 * Moves each item every frame along its negated forward vector at the nitro or normal scroll
 * speed, and deactivates it on entering a collider for which IsExit is true.
 */
using UnityEngine;
namespace EndlessRunner
{
	[RequireComponent(typeof(Renderer))]
	public abstract class ItemBase : MonoBehaviour
	{
		protected virtual void Start ()
		{
		}
		void Update ()
		{
			if (Constant.isNitroOn)
			{
				this.transform.Translate (-this.transform.forward * Constant.ScrollNitroSpeed * Time.deltaTime);
			}
			else
			{
				// Scaling by deltaTime keeps speed independent of frame rate.
				this.transform.Translate (-this.transform.forward * Constant.ScrollSpeed * Time.deltaTime);
			}
		}
		private void OnTriggerEnter (Collider collider)
		{
			if (collider.IsExit ())
			{
				Hide ();
			}
		}

		public abstract void Reset ();
		protected abstract void OnCollisionEnter (Collision collision);

		protected void Hide ()
		{
			this.gameObject.SetActive (false);
		}
	}
}
