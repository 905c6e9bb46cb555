/*
 * Drives a player tank each frame: it times how long the tank stays outside the mission area,
 * moves it with the arrow keys, fires bullets on space at a capped rate, and switches the
 * game-over and nuke overlays. It reads the death state from a Baby found at startup and shares
 * its game_over flag with other scripts through a setter and a getter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Turret : MonoBehaviour {
    public GameObject bullet;
    public GameObject bounds_GUI;
    public GameObject game_gui;
    public GameObject game_over_gui;
    public GameObject nuke_image;
    public GameObject nuke_sound;
    public Text bounds_text;
    public Text game_over_text;
    private AudioSource firing_sound;
    private float firing_time = 0.275f;
    private float fire_timer = 0.65f;
    private Baby baby;
    private float bounds_timer;
    private bool game_over = false;

    // Use this for initialization
    void Start() {
        // Starting fire_timer at firing_time lets the first press of space fire at once.
        fire_timer = firing_time;
        baby = (Baby)FindObjectOfType(typeof(Baby));
        firing_sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {
        // Inside means both visible and past x = 700; otherwise the countdown runs, so after 3.5
        // seconds outside the text shows 6.5 seconds.
        if (GetComponent<Renderer>().isVisible && transform.position.x > 700) {
            bounds_timer = 0;
            bounds_GUI.SetActive(false);
        } else {
            if (!game_over) {
                bounds_timer += Time.deltaTime;
                bounds_text.text = "You are outside the mission area. You will fail your mission if you do not return in " + (10 - bounds_timer).ToString() + " seconds.";
                bounds_GUI.SetActive(true);
            }
        }

        if (baby.return_is_dead() == false && !game_over) {
            //Tank Movement
            if (Input.GetKey(KeyCode.LeftArrow)) {
                transform.Translate(-Vector3.right * 500 * Time.deltaTime);
            } else if (Input.GetKey(KeyCode.RightArrow)) {
                transform.Translate(Vector3.right * 500 * Time.deltaTime);
            } 

            //Tank Firing
            if ((Input.GetKeyDown("space") || Input.GetKey("space")) && fire_timer >= firing_time) {
                firing_sound.Play();
                Rigidbody instant_bullet = Instantiate(bullet, new Vector3(transform.position.x, transform.position.y, 1.2f), transform.rotation).GetComponent<Rigidbody>();
                instant_bullet.AddForce(transform.up * 10000);
                fire_timer = 0f;
            } else {
                // The timer only counts up on frames without a shot, so holding space fires about
                // once every 0.275 seconds.
                fire_timer += Time.deltaTime;
            }
        } if (!game_over) { nuke_image.SetActive(false); } else if (baby.return_is_dead() == false) {
            if (nuke_sound.GetComponent<AudioSource>().isPlaying == false) { nuke_sound.GetComponent<AudioSource>().Play(); } nuke_image.SetActive(true);
        }
        // Once game_over is true, from here or from set_game_over, this branch keeps it true on
        // every later frame.
        if (bounds_timer >= 10 || game_over) {
            game_over_gui.SetActive(true);
            bounds_GUI.SetActive(false);
            if (baby.return_is_dead() == false) { game_over_text.text = "Due to your negligence, your country died!"; }
            game_over = true;
        } else {
            game_over_gui.SetActive(false);
            game_over = false;
        }
    }

    public void set_game_over(bool setter) {
        game_over = setter;
    }

     public bool return_game_over() {
        if(game_over) {
            Debug.Log("Game over");
            return true; 
        
        }else {
            return false;
        }
    }
}
