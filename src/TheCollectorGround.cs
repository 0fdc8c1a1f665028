/*
 * Drives section spawning. A spawn-ground marker entering the trigger makes LevelManager add the
 * next section and recycle the marker, while ground pieces with a LevelItem return straight to
 * TrashMan. The spawn-ground check wins if a layer is in both masks.
 */
using UnityEngine;

public class TheCollectorGround : MonoBehaviour
{
    [SerializeField]
    private LayerMask m_SpawnGround;
    [SerializeField]
    private LayerMask m_Ground;

    public void OnTriggerEnter2D(Collider2D other)
    {
        //Level Items
        if ((1 << other.gameObject.layer & (int)m_SpawnGround) != 0)
        {
            LevelManager.SpawnNextSection(other.gameObject);
        }

        else if ((1 << other.gameObject.layer & (int)m_Ground) != 0)
        {
            LevelItem li = other.GetComponent<LevelItem>();

            if (li != null)
            {
                TrashMan.despawn(other.gameObject);
            }
        }
    }
}
