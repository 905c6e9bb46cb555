/*
 * A paratrooper placed at a random x and height 750 in Start; this class does not move it. At or
 * below y 224 while visible it costs 15 points and is removed. Being shot gives 15 points and
 * plays a death sound through GameManager.
 */
using UnityEngine;

public class Paratrooper : MonoBehaviour
{
    Turret turret;
    GameManager game_manager;

    private void Awake()
    {
        turret = (Turret)FindObjectOfType(typeof(Turret));
        game_manager = (GameManager)FindObjectOfType(typeof(GameManager));
    }
    // Start is called before the first frame update
    void Start()
    {
        var position = Random.Range(695, 1350);
        transform.position = new Vector3(position, 750f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
         if(transform.position.y <= 224f && GetComponent<Renderer>().isVisible){
             game_manager.changeScore(-15);
             Destroy(gameObject);
         }
    }


    private void OnTriggerEnter(Collider other)
    {
         if(other.tag == "Bullet")
         {
               game_manager.changeScore(15);
               game_manager.PlayOnDestroy(game_manager.paratrooper_death);
               Destroy(other.gameObject);
               Destroy(gameObject);
         }

         // A separate if, not else-if. Player contact sets game over but, unlike the bomb, does
         // not destroy the paratrooper.
         if(other.tag == "Player")
         {
               turret.set_game_over(true);
         }
    }
}
