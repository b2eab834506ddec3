using UnityEngine;

/// <summary>
/// Small pools of particle systems. Each spawn moves the next one of the pool to the position and
/// plays it.
/// </summary>
public class particleController : MonoBehaviour
{
    public ParticleSystem[] explosions;
    public ParticleSystem[] rockExplosions;
    public int explosion_id;
    public int rock_id;

    public void spawnExplosion(Vector3 pos)
    {
        explosion_id = spawn(explosions, explosion_id, pos);
    }
    public void spawnRockExplode(Vector3 pos)
    {
        rock_id = spawn(rockExplosions, rock_id, pos);
    }
    int spawn(ParticleSystem[] pool, int id, Vector3 pos)
    {
        pool[id].transform.position = pos;
        pool[id].Play();
        return (id + 1) % pool.Length;
    }
}
