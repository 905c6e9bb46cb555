/*
 * Dropped by the spy plane. While at or below y 224 and visible, it costs 5 points every 2 s.
 * Being shot gives 10 points; touching the Player removes it without a score change. OnDestroy
 * plays GameManager's destroy sound on every removal.
 */
using UnityEngine;

public class Propaganda : MonoBehaviour
{
    GameManager game_manager;
    public AudioSource destroy_sfx;
    /// <summary>
    /// Grows only on frames when the drain condition holds. For example, 6 s on the ground costs 15
    /// points.
    /// </summary>
    float timer;

    private void Awake()
    {
        game_manager = (GameManager)FindObjectOfType(typeof(GameManager));
    }

     /// <summary>
     /// Runs for every removal path, so the destroy sound plays whether the item was shot or
     /// touched.
     /// </summary>
     void OnDestroy()
     {
          game_manager.PlayOnDestroy(game_manager.destroy_sfx);
     }

    // Update is called once per frame
    void Update()
    {
         if(transform.position.y <= 224f && GetComponent<Renderer>().isVisible)
         {
               timer += Time.deltaTime;
               if(timer > 2f)
               {
                   game_manager.changeScore(-5);
                   timer = 0f;
               }
         }
    }

    private void OnTriggerEnter(Collider other)
    {
         if(other.tag == "Bullet")
         {
               game_manager.changeScore(10);
               Destroy(other.gameObject);
               Destroy(gameObject);
         }else if(other.tag == "Player")
         {
               Destroy(gameObject);
         }
    }
}
