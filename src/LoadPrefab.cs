/*
 * Instantiates prefab at this object's position with no rotation as a sibling of this object,
 * optionally leaving the copy inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadPrefab : MonoBehaviour
{
    public GameObject prefab;
    public bool deactivateOnLoad;

    void Awake()
    {
        GameObject go = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = transform.parent;

        if (deactivateOnLoad)
        {
            go.SetActive(false);
        }
    }
}
