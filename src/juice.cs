/*
 * Handles a thrown juice item. Once seen, leaving the view costs 25 points and removes it. If it
 * reaches x 300–355 below y 202 while the baby lives, it adds 35 water, plays the drinking sound
 * and gives 25 points. References are fetched in Start, not Awake.
 */
using UnityEngine;

public class Juice : MonoBehaviour
{
    AudioSource drinking_sfx;
    Baby baby_main;
    GameManager game_manager; 
    bool was_seen = false;
    // Start is called before the first frame update
    void Start()
    {
        baby_main = (Baby)FindObjectOfType(typeof(Baby));
        game_manager = (GameManager)FindObjectOfType(typeof(GameManager));
        drinking_sfx = GetComponent<AudioSource>();
    }

    // Update is called once per frame
     void Update()
    {
          if(GetComponent<Renderer>().isVisible)
          {
            was_seen = true;
          }else{
            
            // was_seen keeps the penalty from applying before the item's first render.
            if(was_seen == true)
            {
                game_manager.changeScore(-25);
                Destroy(gameObject); 
            }
          }

          if(transform.position.x >= 300f && transform.position.x <= 355f)
          {
                if(transform.position.y < 202f && baby_main.return_is_dead() == false)
                {
                       baby_main.change_thirst(35f);
                       // Uses GameManager's drinking source because this object is destroyed on
                       // the next line.
                       game_manager.PlayOnDestroy(game_manager.drinking_sfx);
                       game_manager.changeScore(25);
                       Destroy(gameObject);
                }
          }
    }
}
