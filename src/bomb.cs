/*
 * A falling bomb placed at a random x and at height 750 in Start, dropping 60 units per second.
 * Reaching y 224 while visible sets the Turret's game over. Being hit by a bullet gives 30 points
 * and plays the missile sound through GameManager. Touching the Player also ends the game.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    Turret turret;
    GameManager game_manager;
    public Camera cameras;

    private void Awake()
    {
        turret = (Turret)FindObjectOfType(typeof(Turret));
        game_manager = (GameManager)FindObjectOfType(typeof(GameManager));
        cameras = GameObject.Find("Turret Camera").GetComponent<Camera>(); 
    }
    // Start is called before the first frame update
    void Start()
    {
        // Integer overload, so x is a whole number from 695 to 1349; this replaces the x the
        // spawner used.
        var position = Random.Range(695, 1350);
        transform.position = new Vector3(position, 750f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
         if(transform.position.y > 224f)
         {
             // From 750 down to 224 at 60 units per second takes about 8.8 s.
             transform.position = new Vector3(transform.position.x, transform.position.y - (60f * Time.deltaTime),transform.position.z);
         }else if(transform.position.y <= 224f && GetComponent<Renderer>().isVisible){
             turret.set_game_over(true);
             Destroy(gameObject);
         }else
         {
               // Below 224 but not visible, the bomb is removed without ending the game.
               Destroy(gameObject);
         }
    }

    private void OnTriggerEnter(Collider other)
    {
         if(other.tag == "Bullet")
         {
               game_manager.changeScore(30);
               game_manager.PlayOnDestroy(game_manager.missile_death);
               Destroy(other.gameObject);
               Destroy(gameObject);
         }else if(other.tag == "Player")
         {
               turret.set_game_over(true);
               Destroy(gameObject);
         }
    }
}
