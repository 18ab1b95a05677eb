// Stand-in for the object pool that src/ uses: recycled instances wait, inactive, for their
// prefab's next spawn.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	internal static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>> ();
	internal static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject> ();

	public static void CreatePool<T> (T prefab) where T : Component
	{
		if (!pooled.ContainsKey (prefab.gameObject))
			pooled[prefab.gameObject] = new List<GameObject> ();
	}
}

public static class ObjectPoolExtensions
{
	// Reuses a recycled instance of the prefab, or makes one, then places and activates it.
	public static T Spawn<T> (this T prefab, Vector3 position) where T : Component
	{
		List<GameObject> list;
		GameObject obj;
		if (ObjectPool.pooled.TryGetValue (prefab.gameObject, out list) && list.Count > 0) {
			obj = list[0];
			list.RemoveAt (0);
		} else {
			obj = Object.Instantiate (prefab.gameObject);
			ObjectPool.prefabOf[obj] = prefab.gameObject;
		}
		obj.transform.position = position;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.SetActive (true);
		return obj.GetComponent<T> ();
	}

	public static void Recycle<T> (this T obj) where T : Component
	{
		GameObject prefab;
		if (ObjectPool.prefabOf.TryGetValue (obj.gameObject, out prefab) && ObjectPool.pooled.ContainsKey (prefab))
			ObjectPool.pooled[prefab].Add (obj.gameObject);
		obj.gameObject.SetActive (false);
	}
}
