/*
 * Spawns pooled moving particles at this object's position and drives them. PlayEffect picks a
 * random prefab for each of count spawns, resets it and tracks it; Update advances each tracked
 * particle and returns finished ones to TrashMan.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingParticleManager : MonoBehaviour
{
    public GameObject[] particles;
    List<MovingAnimatedParticle> particleList = new List<MovingAnimatedParticle>();
    public void PlayEffect(int count)
    {
        for (int i = 0; i < count; i++)
        {
            MovingAnimatedParticle movingAnimatedParticle = TrashMan.spawn(particles[Random.Range(0, particles.Length)]).GetComponent<MovingAnimatedParticle>();
            if (movingAnimatedParticle)
            {
                movingAnimatedParticle.reset();
                movingAnimatedParticle.transform.position = this.transform.position;
                particleList.Add(movingAnimatedParticle);

            }
        }
    }

    void Update()
    {
        // Nothing advances while deltaTime is zero, such as during a pause. The loop runs
        // backwards so that removing an entry does not skip the next one.
        if (Time.deltaTime > float.Epsilon)
        {
            for (int i = particleList.Count - 1; i >= 0; i--)
            {
                particleList[i].UpdateParticle();
                if (!particleList[i].isEffectsActive())
                {
                    MovingAnimatedParticle effect = particleList[i];
                    particleList.Remove(effect);
                    TrashMan.despawn(effect.gameObject);
                }

            }
        }
    }
}
