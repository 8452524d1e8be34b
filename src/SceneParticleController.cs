using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Plays pooled particle effects (from the "PSPool" pool) and puts them back after their time.
/// </summary>
public class SceneParticleController : MonoSingletonBase<SceneParticleController>
{
    public void PlayParticle(string name, Vector3 pos, float duration, Transform parent)
    {
        SpawnPool pool = PoolManager.Pools["PSPool"];
        Transform particle = pool.Spawn(name);
        particle.SetParent(parent);
        particle.position = pos;
        StartCoroutine(Despawn(pool, particle, duration));
    }

    // Runs on this scene's controller, so a scene change ends it together with the particle.
    IEnumerator Despawn(SpawnPool pool, Transform particle, float duration)
    {
        yield return new WaitForSeconds(duration);
        pool.Despawn(particle);
    }
}
