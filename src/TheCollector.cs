/*
 * Removes level objects that enter its trigger. Those on m_ItemsToCollect layers go through
 * LevelItem.Despawn, and those on m_NonItemsToCollect go straight to TrashMan. The two checks are
 * independent, so a layer in both masks triggers both.
 */
using UnityEngine;

public class TheCollector : MonoBehaviour
{
    public bool setToRightEdge = false;
    [SerializeField]
    private LayerMask m_ItemsToCollect;
    [SerializeField]
    private LayerMask m_NonItemsToCollect;


    void Start()
    {
        if (setToRightEdge)
        {
            BoxCollider2D bc = GetComponent<BoxCollider2D>();
            Vector3 rightEdge = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f));
            Vector3 newPos = transform.localPosition;
            // Puts the collector past the main camera's right screen edge by 55% of its collider
            // width, for example 1.1 units for a width of 2.
            newPos.x = rightEdge.x + (bc.size.x * 0.55f); // HACK: Based on models
            transform.localPosition = newPos;
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        //Level Items
        if ((1 << other.gameObject.layer & m_ItemsToCollect.value) != 0)
        {
            LevelItem li = other.GetComponent<LevelItem>();

            if (li != null)
            {
                LevelItem.Despawn(li);
            }
        }

        if ((1 << other.gameObject.layer & m_NonItemsToCollect.value) != 0)
        {
            TrashMan.despawn(other.gameObject);
        }
    }
}
