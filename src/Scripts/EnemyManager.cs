/*
 * Singleton that keeps one ObjectManager per enemy prefab, keyed by the prefab's instance ID. It
 * counts enemies handed out minus those killed. GetObject returns null once the count passes
 * _maxEnemyNum, and KillObject finds an object's prefab by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
	
	private ObjectManager _kumaGreenManager;
	private ObjectManager _kumaRedManager;
	private Dictionary<int, ObjectManager> _objectManagers;
	private Dictionary<string, GameObject> _prefabs;

	[SerializeField]
	private int _maxEnemyNum;

	public static EnemyManager Instance { get; private set; }
	public int EnemyNum {get; private set;}

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
		else {
			Destroy (gameObject);
			return;
		}

		_objectManagers = new Dictionary<int, ObjectManager>();
		_prefabs = new Dictionary<string, GameObject> ();
		EnemyNum = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public GameObject GetObject(GameObject prefab) {
		GameObject obj = null;

		// The check uses >, so with _maxEnemyNum 10 an eleventh enemy is still handed out before
		// null is returned.
		if (EnemyNum > _maxEnemyNum) {
			return null;
		}

		int id = prefab.GetInstanceID ();
		if (!_objectManagers.ContainsKey (id)) {
			ObjectManager man = gameObject.AddComponent<ObjectManager> ();
			_objectManagers.Add (id, man);
			_prefabs[prefab.name] = prefab;
		}
		obj = _objectManagers [id].GetObject (prefab);
		EnemyNum++;

		return obj;
	}

	public GameObject GetObject(GameObject prefab, Vector3 pos) {
		GameObject obj = GetObject (prefab);
		if (obj == null) {
			return obj;
		}
		obj.transform.position = pos;
		return obj;
	}

	public void KillObject(GameObject go){
		// The object's name must equal a prefab name registered in GetObject, or this lookup
		// throws KeyNotFoundException.
		GameObject prefab = _prefabs [go.name];
		_objectManagers [prefab.GetInstanceID()].KillObject (go);
		EnemyNum--;
	}
}
