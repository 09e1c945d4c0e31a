/*
 * Keeps one shared instance of each MonoBehaviour type T. Instance returns the cached object, or
 * else finds one in the scene, or else creates a new GameObject that holds it. Extra enabled
 * copies destroy themselves. Disabling or destroying the instance clears the cache so that the
 * next lookup searches again.
 */
using UnityEngine;

public class GameObjectSingleton<T> : MonoBehaviour where T: MonoBehaviour {

	private static T instance;
	public static T Instance { get { return GetInstance(); } }

	private static T GetInstance() {
		T s = instance;
		if (s == null || s.Equals(null)) {
			s = FindObjectOfType<T>();
			instance = s;
		}
		if (s == null || s.Equals(null)) {
			
			GameObject go = new GameObject("[" + typeof(T).Name + "] (Singleton)");
			instance = go.AddComponent<T>();

			setupInstanceAsSingleton();
			s = instance;
		}

		return s;
	}

	protected virtual bool dontDestroyOnLoad { get { return true; } }

	private static void setupInstanceAsSingleton() {
		// Unity's DontDestroyOnLoad acts only on root objects, so the instance is detached first.
		// A subclass can return false from dontDestroyOnLoad to keep the instance in its scene.
		if ((instance as GameObjectSingleton<T>).dontDestroyOnLoad) {
			instance.transform.SetParent(null);
			DontDestroyOnLoad(instance.gameObject);
		}
	}

	//Do not overwrite
	protected virtual void OnEnable() {
		if (instance == null) {
			instance = GetComponent<T>();
			setupInstanceAsSingleton();
		}
		else if (this != instance) {
			// Only the duplicate component is removed; its GameObject stays.
			Destroy(this);
		}
	}

	protected virtual void OnDisable() {
		if (instance == this as T) {
			instance = null;
		}
	}

	protected virtual void OnDestroy() {
		if (instance == this as T) {
			instance = null;
		}
	}
}
