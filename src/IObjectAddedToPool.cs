/*
 * Base for components that reset themselves when GameObjectPool.addInstanceToPool returns their
 * object to the pool.
 */
using UnityEngine;

public abstract class IObjectAddedToPool : MonoBehaviour {

	public abstract void onAddedObjectToPool();
	
}
