/*
 * Spawns one enemy at a time. It picks a random delay between 0.85 and max_spawn_time and a random
 * type (0 bomb, 1 paratrooper, 2 plane; the integer range excludes 3). Once that delay passes, it
 * instantiates the enemy at this object's x and height 750, then resets both timers. Every 4 s the
 * upper delay bound shrinks by 0.5 until it reaches 1. Spawning waits while the baby is dead or
 * the Turret reports game over.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public GameObject bomb;
    public GameObject para;
    public GameObject plane;

    Baby baby_main;
    Turret turret_main;

    float spawn_timer;
    float current_timer;
    float spawn_decrease_timer;

    int enemy_type;
    /// <summary>
    /// Drops from 4.5 to 1.0 in seven steps, which takes a little over 28 s.
    /// </summary>
    float max_spawn_time = 4.5f;
    void Awake()
    {
        baby_main = (Baby)FindObjectOfType(typeof(Baby));
        turret_main = (Turret)FindObjectOfType(typeof(Turret));
    }

    // Update is called once per frame
    void Update()
    {
        // Zero means no delay has been chosen yet. The minimum of 0.85 means a new pick is never
        // zero.
        if(spawn_timer == 0f)
        {
            spawn_timer = Random.Range(0.85f,max_spawn_time);
            enemy_type = Random.Range(0,3);
        }

        spawn_decrease_timer += Time.deltaTime;
        current_timer += Time.deltaTime;

        if(spawn_decrease_timer > 4f && max_spawn_time > 1f)
        {
            max_spawn_time -= 0.5f;
            spawn_decrease_timer = 0f;
        }

        // current_timer keeps counting while spawning is held back.
        if((current_timer > spawn_timer) &&  baby_main.return_is_dead() == false && turret_main.return_game_over() == false)
        {
            switch(enemy_type)
            {
                case 0:
                      // The bomb keeps the spawner's rotation and the others use identity. Bomb
                      // and paratrooper move themselves to a random x in Start.
                      Instantiate(bomb,new Vector3(transform.position.x,750f,transform.position.z),transform.rotation);
                      spawn_timer = 0f; current_timer = 0f;
                      break;
                case 1:
                      Instantiate(para,new Vector3(transform.position.x,750f,transform.position.z),Quaternion.Euler(new Vector3(0f,0f,0f)));
                      spawn_timer = 0f; current_timer = 0f;
                      break;
                case 2:
                      Instantiate(plane,new Vector3(transform.position.x,750f,transform.position.z),Quaternion.Euler(new Vector3(0f,0f,0f)));
                      spawn_timer = 0f; current_timer = 0f;
                      break;
            }
        }


    }
}
