/*
 * Recycles instances per prefab. requestInstance hands out the first pooled instance of a prefab,
 * or instantiates a new one. It also records which prefab each instance came from.
 * addInstanceToPool lets every IObjectAddedToPool component on the instance reset itself,
 * deactivates the instance and files it under its prefab. requestInstance does not reactivate
 * pooled instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : MonoBehaviour {

	Dictionary<Transform, List<Transform>> prefabPool = new Dictionary<Transform, List<Transform>>();
	Dictionary<Transform, Transform> instanceToPrefabMapping = new Dictionary<Transform, Transform>();

	public Transform requestInstance(Transform prefab) {
		
		Transform instance = pooledInstanceOfPrefab(prefab);
		
		if(instance == null) {
			instance = instantiateInstanceOfPrefab(prefab);
		}
		// addInstanceToPool relies on this mapping; an instance that did not come from
		// requestInstance makes the lookup there throw.
		instanceToPrefabMapping[instance] = prefab;

		return instance;

	}

	Transform pooledInstanceOfPrefab(Transform prefab) {

		List<Transform> pooledInstances = null;

		// An unseen prefab or an empty list both return null, which leads to instantiation.
		if(prefabPool.TryGetValue(prefab, out pooledInstances) && pooledInstances.Count > 0) {
			Transform firstPooledInstance = pooledInstances[0];
			// The instance is removed from the list so it cannot be handed out twice.
			pooledInstances.RemoveAt(0);
			return firstPooledInstance;
		}

		return null;

	}

	Transform instantiateInstanceOfPrefab(Transform prefab) {
		
		return Instantiate<Transform>(prefab);

	}

	public void addInstanceToPool(Transform instance) {

		//let pooled components clean up themselves
		IObjectAddedToPool[] childComponents = instance.GetComponentsInChildren<IObjectAddedToPool>();
		if(childComponents != null && childComponents.Length > 0) {
			foreach(IObjectAddedToPool child in childComponents) {
				child.onAddedObjectToPool();
			}
		}

		instance.gameObject.SetActive(false);
		Transform prefab = instanceToPrefabMapping[instance];

		if(!prefabPool.ContainsKey(prefab)) {
			prefabPool.Add(prefab, new List<Transform>());
		}

		prefabPool[prefab].Add(instance);
		
	}



}
