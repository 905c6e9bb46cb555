/*
 * Handles a thrown nappy. Once seen, it disappears after leaving the view. If it reaches x 300–355
 * below y 202 while the baby lives, it adds 25 hygiene and 15 points, then removes itself.
 */
using UnityEngine;

public class Nappy : MonoBehaviour
{
    Baby baby_main;
    GameManager game_manager; 
    bool was_seen = false;

    private void Awake()
    {
        baby_main = (Baby)FindObjectOfType(typeof(Baby));
        game_manager = (GameManager)FindObjectOfType(typeof(GameManager));
    }

    // Update is called once per frame
    void Update()
    {
          if(GetComponent<Renderer>().isVisible)
          {
            was_seen = true;
          }else{
            
            // No score penalty here, unlike a missed juice.
            if(was_seen == true)
            {
                Destroy(gameObject); 
            }
          }

          if(transform.position.x >= 300f && transform.position.x <= 355f)
          {
                if(transform.position.y < 202f && baby_main.return_is_dead() == false)
                {
                       baby_main.change_hygiene(25f);
                       game_manager.changeScore(15);
                       Destroy(gameObject);
                }
          }
    }
}
