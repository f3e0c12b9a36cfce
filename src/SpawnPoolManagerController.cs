using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of list rows (Prefabs/Pool/&lt;name&gt;). Rows are pooled by the name they were asked for,
/// since a row may rename itself (ItemRenwuControl names it after its mission); first despawned,
/// first reused, so a rebuilt list gets its rows back in the same order.
/// </summary>
public class SpawnPoolManagerController : MonoBehaviour
{
    readonly Dictionary<string, Queue<GameObject>> m_pools = new Dictionary<string, Queue<GameObject>>();
    readonly Dictionary<GameObject, string> m_poolNames = new Dictionary<GameObject, string>();

    public GameObject SpawnGameObjectByName(string name)
    {
        GameObject obj = null;
        Queue<GameObject> pool;
        if (m_pools.TryGetValue(name, out pool))
        {
            while (obj == null && pool.Count > 0)
            {
                obj = pool.Dequeue();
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
        Queue<GameObject> pool;
        if (!m_pools.TryGetValue(name, out pool))
        {
            pool = new Queue<GameObject>();
            m_pools[name] = pool;
        }
        if (!pool.Contains(obj))
        {
            pool.Enqueue(obj);
        }
    }
}
