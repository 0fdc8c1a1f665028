/*
 * Trigger volume that calls Damage(true) on any Ninja whose collider enters on a layer in
 * m_NinjaLayer.
 */
using UnityEngine;

public class NinjaDeathBox : MonoBehaviour
{
    [SerializeField]
    private LayerMask m_NinjaLayer;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if ((1 << other.gameObject.layer & m_NinjaLayer.value) != 0)
        {
            Ninja ninja = other.GetComponent<Ninja>();

            if (ninja != null)
            {
                ninja.Damage(true);
            }
        }
    }
}
