/*
 * Stone projectile moved by hand rather than by physics. spawnSteen activates it at the spawn
 * point and stores the player's position at that moment as a fixed target. Update then steps it
 * toward that point at speed units per second. Arriving or colliding both spawn a rock explosion
 * and deactivate the stone.
 */
using UnityEngine;

public class kpSteen : MonoBehaviour
{
    public Vector3 target;
    public bool moveBullet;
    public float speed = 4;
    public GameObject hitParticle;
    void Update()
    {
        if (moveBullet)
        {
            float step = speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, target, step);
            transform.LookAt(target);
            // MoveTowards returns the target exactly once the remaining distance fits in one step,
            // so this equality is reached on arrival.
            if (transform.position == target)
            {
                gameController.ggc.pc.spawnRockExplode(transform.position);
                destroyBullet();
            }
        }
    }
    public void spawnSteen(Transform spawnPoint, Transform target_pos)
    {
        gameObject.SetActive(true);
        transform.LookAt(target_pos);
        transform.position = spawnPoint.position;
        target = target_pos.position;
        moveBullet = true;
    }
    private void destroyBullet()
    {
        moveBullet = false;
        gameObject.SetActive(false);
    }
    void OnCollisionEnter(Collision collision)
    {
        gameController.ggc.pc.spawnRockExplode(transform.position);
        destroyBullet();
    }
}
