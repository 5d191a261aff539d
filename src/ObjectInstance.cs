using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeper of the battle stage's map: makes the ground items, the tools the player places (map objects)
/// and the animals from their prefabs, and hands them out as vectors of x, y, z and the kind in w.
/// </summary>
public class ObjectInstance : MonoBehaviour
{
	public static ObjectInstance instance;

	public GameObject playerObject;
	public GameObject itemPrefab;
	// Indexed by kind.
	public GameObject[] mapObjectPrefabs;
	public GameObject[] animalPrefabs;

	private List<GameObject> mapItems = new List<GameObject>();
	private List<GameObject> mapObjects = new List<GameObject>();
	private List<GameObject> mapAnimals = new List<GameObject>();
	private Dictionary<GameObject, int> kinds = new Dictionary<GameObject, int>();

	void Awake()
	{
		instance = this;
	}

	private GameObject Create(List<GameObject> list, GameObject prefab, Vector3 pos, int kind)
	{
		GameObject obj = Instantiate(prefab, pos, Quaternion.identity);
		list.Add(obj);
		kinds[obj] = kind;
		return obj;
	}

	public void CreatSurviveItem(Vector3 pos, int kind)
	{
		Create(mapItems, itemPrefab, pos, kind).GetComponent<GroundItem>().type = kind;
	}

	private void Clear(List<GameObject> list)
	{
		foreach (GameObject obj in list)
		{
			kinds.Remove(obj);
			if (obj != null)
				Destroy(obj);
		}
		list.Clear();
	}

	public void SetMapItems(Vector4[] v4)
	{
		Clear(mapItems);
		for (int i = 0; i < v4.Length; ++i)
			CreatSurviveItem(new Vector3(v4[i].x, v4[i].y, v4[i].z), (int)v4[i].w);
	}

	public void SetMapObject(Vector4[] v4)
	{
		SetMap(mapObjects, mapObjectPrefabs, v4);
	}

	public void SetMapAnimals(Vector4[] v4)
	{
		SetMap(mapAnimals, animalPrefabs, v4);
	}

	private void SetMap(List<GameObject> list, GameObject[] prefabs, Vector4[] v4)
	{
		Clear(list);
		for (int i = 0; i < v4.Length; ++i)
			Create(list, prefabs[(int)v4[i].w], new Vector3(v4[i].x, v4[i].y, v4[i].z), (int)v4[i].w);
	}

	public void GetMapItem(out Vector4[] v4)
	{
		v4 = GetMap(mapItems);
	}

	public void GetMapObject(out Vector4[] v4)
	{
		v4 = GetMap(mapObjects);
	}

	public void GetMapAnimal(out Vector4[] v4)
	{
		v4 = GetMap(mapAnimals);
	}

	// Only live, active objects are on the map.
	private Vector4[] GetMap(List<GameObject> list)
	{
		List<Vector4> v4 = new List<Vector4>();
		foreach (GameObject obj in list)
		{
			if (obj != null && obj.activeSelf)
			{
				Vector3 pos = obj.transform.position;
				v4.Add(new Vector4(pos.x, pos.y, pos.z, kinds[obj]));
			}
		}
		return v4.ToArray();
	}

	/// <summary>
	/// The active map object nearest to x and no farther than range, or null.
	/// </summary>
	public Transform GetClosedTool(float x, int range)
	{
		Transform closed = null;
		float dist = range;
		foreach (GameObject obj in mapObjects)
		{
			if (obj == null || !obj.activeSelf)
				continue;
			float d = Mathf.Abs(obj.transform.position.x - x);
			if (d <= dist)
			{
				closed = obj.transform;
				dist = d;
			}
		}
		return closed;
	}
}
