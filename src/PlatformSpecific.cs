using UnityEngine;

public class PlatformSpecific : MonoBehaviour {

    public bool iOS = true;
    public bool android = true;

	void Awake ()
	{
        // Only the android flag is checked, so the object is destroyed when it is false, whatever
        // the iOS flag says.
        if (!android)
        {
            Destroy(gameObject);
        }
	}
}
