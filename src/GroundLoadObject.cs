/*
 * Spawns loadObject from the TrashMan pool at this transform's pose.
 */
using UnityEngine;

public class GroundLoadObject : MonoBehaviour 
{
	public GameObject loadObject;
	
	public void LoadObject()
	{
		TrashMan.spawn(loadObject,transform.position,transform.rotation);
	}
}
