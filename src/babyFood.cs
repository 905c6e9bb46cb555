/*
 * Handles a thrown food item: it disappears after leaving the view once it has been seen. If it
 * reaches x 300–355 below y 202 while the baby lives, it adds 30 food and 20 points, then destroys
 * itself.
 */
using UnityEngine;

public class BabyFood : MonoBehaviour
{
    Baby baby_main;
    GameManager game_manager;
    bool was_seen = false;

    private void Awake()
    {
        baby_main = (Baby)FindObjectOfType(typeof(Baby));
        game_manager = (GameManager)FindObjectOfType(typeof(GameManager));
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
          if(GetComponent<Renderer>().isVisible)
          {
            was_seen = true;
          }else{
            
            // was_seen stops the item being destroyed before its first render, when isVisible is
            // still false.
            if(was_seen == true)
            {
                Destroy(gameObject); 
            }
          }

          // This region is the baby's drop zone; the same bounds are used by juice and nappy.
          if(transform.position.x >= 300f && transform.position.x <= 355f)
          {
                if(transform.position.y < 202f && baby_main.return_is_dead() == false)
                {
                       baby_main.change_hunger(30f);
                       game_manager.changeScore(20);
                       Destroy(gameObject);
                }
          }
    }
}
