/*
 * On collision, an object on the ninja layer that has a Ninja component gets Damage(false).
 */
using Kernys.Bson;
using UnityEngine;

public class SpikeDeath : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.layer == (int)GameLayer.NinjaLayer)
        {
			Ninja ninja = coll.gameObject.GetComponent<Ninja>();
            if (ninja != null) 
			{
				ninja.Damage(false);
			}
        }
    }
}
