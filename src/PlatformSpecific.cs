using UnityEngine;

public class PlatformSpecific : MonoBehaviour {

    public bool iOS = true;
    public bool android = true;

	void Awake ()
	{
        // The flag of the platform the game runs on decides.
        if (Application.platform == RuntimePlatform.IPhonePlayer ? !iOS : !android)
        {
            Destroy(gameObject);
        }
	}
}
