/*
 * Lets the player throw three kinds of supplies with the E, Q and W keys, each drawn from a small
 * stock that refills over time. Each frame Update writes the three counts to UI texts. Then, only
 * while the turret reports no game over and the baby is alive, each supply either spawns its
 * prefab and spends one unit, or advances its own refill timer. Baby and Turret are looked up once
 * in Awake, so both must already be in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayervBaby : MonoBehaviour
{
    public GameObject baby_food_prefab;
    public GameObject nappy_prefab;
    public GameObject juice_prefab;
    
    public Text juice_text;
    public Text food_text;
    public Text nappy_text;

    Baby baby;
    Turret turret;

    float food_regen_timer;
    float juice_regen_timer;
    float nappy_regen_timer;

    /// <summary>
    /// Seconds of waiting needed to regain one unit. For example, with food at 2 of 3, about 2.15 s
    /// of frames without an E press adds one back.
    /// </summary>
    float food_regen_time = 2.15f;
    float juice_regen_time = 3.45f;
    float nappy_regen_time = 3.75f;

    /// <summary>
    /// Starting stocks equal the caps checked in Update (3, 1 and 2), so refilling only begins
    /// after the first throw.
    /// </summary>
    int baby_food = 3;
    int nappies = 1;
    int juice = 2;

    AudioSource siren;

    private void Awake()
    {
        baby = (Baby)FindObjectOfType(typeof(Baby));
        turret = (Turret)FindObjectOfType(typeof(Turret));
        siren = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
            nappy_text.text = (nappies).ToString();
            juice_text.text = (juice).ToString();
            food_text.text = (baby_food).ToString();


        if(turret.return_game_over() == false && baby.return_is_dead() == false)
        {
            if(baby_food > 0 && Input.GetKeyDown(KeyCode.E))
            {
                 // The spawn point is a fixed world position, independent of this object's
                 // position; only the rotation comes from the transform.
                 Instantiate(baby_food_prefab, new Vector3(303f,346f,130f), transform.rotation);
                 // A throw restarts the refill countdown, so refill progress from earlier frames
                 // is lost.
                 food_regen_timer = 0f;
                 baby_food --;
            }else if(baby_food < 3)
            {
                 // Refill runs only on frames without a throw and while below the cap. Any
                 // overshoot past the threshold is dropped, because the timer is set to zero
                 // rather than reduced.
                 food_regen_timer += Time.deltaTime;
                 if(food_regen_timer >= food_regen_time)
                 {
                      baby_food ++;
                      food_regen_timer = 0f;
                 }
            }

            // The nappy cap is 1, so after one throw Q does nothing until 3.75 s of refill have
            // passed.
            if(nappies > 0 && Input.GetKeyDown(KeyCode.Q))
            {
                 Instantiate(nappy_prefab, new Vector3(303f,346f,130f), transform.rotation);
                 nappy_regen_timer = 0f;
                 nappies --;
            }else if(nappies < 1)
            {
                 nappy_regen_timer += Time.deltaTime;
                 if(nappy_regen_timer >= nappy_regen_time)
                 {
                      nappies ++;
                      nappy_regen_timer = 0f;
                 }
            }

            if(juice > 0 && Input.GetKeyDown(KeyCode.W) )
            {
                 Instantiate(juice_prefab, new Vector3(303f,346f,130f), transform.rotation);
                 juice_regen_timer = 0f;
                 juice --;
            }else if(juice < 2)
            {
                 juice_regen_timer += Time.deltaTime;
                 if(juice_regen_timer >= juice_regen_time)
                 {
                      juice ++;
                      juice_regen_timer = 0f;
                 }
            }
            
        }
    }
}
