/*
 * Spawns one unrotated copy of the ninja prefab here on Start.
 */
using UnityEngine;

public class NinjaInit : MonoBehaviour
{
    public GameObject ninjaPrefab;
    
    // Use this for initialization
    void Start ()
    {
        GameObject.Instantiate(ninjaPrefab, transform.position, Quaternion.identity);
    }
}
