/*
 * Gives subclasses a lazily found, cached scene instance of T through Instance; if none exists it
 * logs an error and returns null.
 */
using UnityEngine;

namespace EndlessRunner
{
	public class Singleton<T>:MonoBehaviour where T:MonoBehaviour
	{
		
		private static T m_instance;
		
		protected static T Instance {
			get {
				if (m_instance == null) {
					m_instance = FindObjectOfType(typeof(T)) as T;
				}
				
				if (m_instance == null) {
					var errorMessage = string.Format("An instance of {0} is needed in the scene, but there is none.", typeof(T));
					Debug.LogError(errorMessage);
				}
				
				return m_instance;
			}
		}
		
	}
}
