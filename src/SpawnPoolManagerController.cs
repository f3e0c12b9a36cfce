using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of list rows (Prefabs/Pool/&lt;name&gt;). Rows are pooled by the name they were asked for,
/// since a row may rename itself (ItemRenwuControl names it after its mission).
/// </summary>
public class SpawnPoolManagerController : MonoBehaviour
{
    readonly Dictionary<string, Stack<GameObject>> m_pools = new Dictionary<string, Stack<GameObject>>();
    readonly Dictionary<GameObject, string> m_poolNames = new Dictionary<GameObject, string>();

    public GameObject SpawnGameObjectByName(string name)
    {
        GameObject obj = null;
        Stack<GameObject> pool;
        if (m_pools.TryGetValue(name, out pool))
        {
            while (obj == null && pool.Count > 0)
            {
                obj = pool.Pop();
            }
        }
        if (obj == null)
        {
            obj = (GameObject)Instantiate(Resources.Load("Prefabs/Pool/" + name, typeof(GameObject)));
            obj.name = name;
            m_poolNames[obj] = name;
        }
        obj.transform.SetParent(null);
        obj.SetActive(true);
        return obj;
    }

    public void DespawnObject(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        string name;
        if (!m_poolNames.TryGetValue(obj, out name))
        {
            name = obj.name;
            m_poolNames[obj] = name;
        }
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        Stack<GameObject> pool;
        if (!m_pools.TryGetValue(name, out pool))
        {
            pool = new Stack<GameObject>();
            m_pools[name] = pool;
        }
        if (!pool.Contains(obj))
        {
            pool.Push(obj);
        }
    }
}
