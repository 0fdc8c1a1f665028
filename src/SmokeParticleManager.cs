/*
 * Spawns pooled smoke particles at this object's position and drives them. PlaySmoke picks a
 * random prefab for each of count spawns, resets it and tracks it.
 */
using UnityEngine;
using System.Collections.Generic;


public class SmokeParticleManager : MonoBehaviour
{
    public GameObject[] particles;

    List<SmokeParticle> smoke = new List<SmokeParticle>();
    public void PlaySmoke(int count)
    {
        for (int i = 0; i < count; i++)
        {
            SmokeParticle smokeParticle = TrashMan.spawn(particles[Random.Range(0, particles.Length)]).GetComponent<SmokeParticle>();
            if (smokeParticle)
            {
                smokeParticle.reset();
                smokeParticle.transform.position = this.transform.position;
               
                smoke.Add(smokeParticle);

            }
        }
    }

    void Update()
    {
        // Nothing advances while deltaTime is zero; the backward loop lets finished smoke be
        // removed and returned to TrashMan without skipping entries.
        if (Time.deltaTime > float.Epsilon)
        {
            for (int i = smoke.Count - 1; i >= 0; i--)
            {
                smoke[i].UpdateParticle();
                if (!smoke[i].isSmokeActive())
                {
                    SmokeParticle smokeParticle = smoke[i];
                    smoke.Remove(smokeParticle);
                    TrashMan.despawn(smokeParticle.gameObject);
                }

            }
        }
    }
}
