/*
 * Simulates the baby's food, water and hygiene meters. Each starts at 100 and drains every frame
 * at deduction_amount per second. That rate rises by one every 10 seconds and falls by one, down
 * to 1, whenever a supply lands through change_hunger, change_thirst or change_hygiene. Update
 * drives the warning icons, crying audio, head sprite and head scale from these values. It marks
 * the baby dead when any meter reaches 0, or when food or water reaches 200. A final block, which
 * runs every frame, uses that state and the Turret's game-over flag to switch the GUI, the game
 * over screen and the head animator, and to tell the Turret the game is over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Baby : MonoBehaviour
{
    public GameObject game_over_screen;
    public GameObject game_gui;
    public GameObject stink_line_1;
    public GameObject stink_line_2;
    public GameObject hunger_icon;
    public GameObject thirst_icon;
    public GameObject hygiene_icon;
    public GameObject baby_head_obj;
    public GameObject stomach_growl;
    public SpriteRenderer baby_head;
    public Sprite baby_happy;
    public Sprite baby_sad;
    public Sprite baby_dead;
    public AudioSource head_explo_sfx;
    public Text game_over_text;
    
    Turret turret;
    AudioSource crying;
    Animator animator;
   
    /// <summary>
    /// The happy face needs every meter above 75 and food and water below 150. Hygiene has no upper
    /// limit anywhere in this class.
    /// </summary>
    float food = 100f;
    float water = 100f;
    float hygiene = 100f;
    /// <summary>
    /// Accumulates seconds; each time it passes 10, the drain rate goes up by one and the timer
    /// restarts.
    /// </summary>
    float deduction_amount_increase_timer;
    /// <summary>
    /// Counts up through the 6-second staggered start, then is held at 6 so that the full drain
    /// path takes over.
    /// </summary>
    float start_timer;
    /// <summary>
    /// A blink clock shared by all three icons. Each flashingIcon call adds a frame's deltaTime, so
    /// with two meters low it advances twice per frame.
    /// </summary>
    float timer;

    bool is_running = true;
    bool is_dead;
    /// <summary>
    /// Units drained per second from each active meter. For example, after 30 s with no supplies it
    /// is 4.
    /// </summary>
    int deduction_amount = 1;

    void Start()
    {
        turret = (Turret)FindObjectOfType(typeof(Turret));
        animator = baby_head_obj.GetComponent<Animator>();
        // The crying source is the first AudioSource found on this object or its children.
        crying = GetComponentInChildren<AudioSource>();
    }

    void Update()
    {
        if(is_running == true)
        {
            uiChanges();

            // For the first 6 seconds the stats start draining one by one through staggered_start.
            // After that, all three drain every frame.
            if (start_timer >= 6f)
            {
                deductions();
            }else
            {
               staggered_start();
               // The timer is advanced after staggered_start runs, so on the very first frame it
               // is still 0 and nothing drains.
               start_timer += Time.deltaTime;
            }

            deduction_amount_increase_timer += Time.deltaTime;
            // Head scaling runs before the happy/sad choice below, which overwrites any sprite
            // that head_explosion set. The dead-state block further down clears the sprite again
            // for overfed heads.
            head_explosion();


            if (deduction_amount_increase_timer > 10f)
            {
                // For example, at 25 s with no supplies the rate has been raised twice, from 1 to
                // 3.
                deduction_amount ++;
                deduction_amount_increase_timer = 0f;
            }


            if ((food > 75f) && (water > 75f) && (hygiene > 75f) && (food < 150) && (water < 150))
            {
                baby_head.sprite = baby_happy;
                crying.Stop();
            }
            else
            {
                babyCrying();
                baby_head.sprite = baby_sad;
            }


            // Stink lines are shown only while the baby is alive, so they are hidden once it has
            // died.
            if ((hygiene < 75f) && !is_dead)
            {
                stink_line_1.SetActive(true);
                stink_line_2.SetActive(true);
            }else
            {
                stink_line_1.SetActive(false);
                stink_line_2.SetActive(false);
            }

            // Death comes from emptying any meter or from overfilling food or water to 200.
            // Negatives are clamped to 0 for the value getters. Setting is_running to false stops
            // all later draining, icon updates and crying logic.
            if(food <= 0f || water <= 0f || hygiene <= 0f || food >= 200f || water >= 200f)
            {
                if(food < 0f){
                    food = 0f;
                }

                if (water < 0f)
                {
                    water = 0f;
                }

                if(hygiene < 0f){
                    hygiene = 0f;
                }
                is_dead = true;
                is_running = false;
            }
        }


         // This block sits outside the is_running check, so it keeps running every frame after
         // death.
         if(!is_dead && !turret.return_game_over())
         {
                game_gui.SetActive(true);
                game_over_screen.SetActive(false);
                animator.enabled = true;
         }else if(( is_dead && !turret.return_game_over()))
         {
                game_over_text.text = "Due to your negligence, your baby died.";
                // Separates a depleted death, which shows the dead sprite, from an overfed one,
                // which removes the head and starts the explosion sound. The isPlaying check stops
                // the sound from restarting while it plays.
                if(food < 200f && water < 200f)
                {
                  baby_head.sprite = baby_dead;
                }else
                {
                     baby_head.sprite = null;
                     if(head_explo_sfx.isPlaying == false)
                     {
                          head_explo_sfx.Play();
                     }
                }
                           
                turret.set_game_over(true);
                game_gui.SetActive(false);
                game_over_screen.SetActive(true);
                animator.enabled = false;
         }else
         {
               // Reached when the turret already reports game over, whether or not the baby has
               // died.
               turret.set_game_over(true);
               game_gui.SetActive(false);
               game_over_screen.SetActive(true);
               animator.enabled = false;
         }
    }

    void deductions()
    {
         // Scaled by frame time: at rate 2 and 60 fps, each meter loses about 0.033 per frame.
         food -= (deduction_amount * Time.deltaTime);
         water -= (deduction_amount * Time.deltaTime);
         hygiene -= (deduction_amount * Time.deltaTime);
    }

    void staggered_start()
    {
         // Food starts draining on the second frame, water after 2 s and hygiene after 4 s.
         if(start_timer > 0f)
         {
             food -= (deduction_amount * Time.deltaTime);
         }

         if(start_timer > 2f)
         {
             water -= (deduction_amount * Time.deltaTime);
         }

         if(start_timer > 4f)
         {
             hygiene -= (deduction_amount * Time.deltaTime);
         }

         // Clamping to 6 makes the start_timer >= 6 check in Update pass on the next frame, which
         // switches to deductions.
         if(start_timer > 6f)
         {
             start_timer = 6f;
         }
    }

    public bool return_is_dead()
    {
         if(is_dead){
             // Logs on every call while dead; other classes call this every frame.
             Debug.Log("Baby is dead");
             return true;
         }else{
            return false;  }
    }

    /// <summary>
    /// Food has no cap, so repeated feeding can push it to 150 (sad face) and then 200 (death).
    /// Each feeding also lowers the drain rate by one, down to a minimum of 1.
    /// </summary>
    public void change_hunger(float amount)
    {
        food += amount;

        if(deduction_amount > 1)
        {
            deduction_amount--;
        }
    }

     public void change_hygiene(float amount)
    {
        hygiene += amount;

        if(deduction_amount > 1)
        {
            deduction_amount--;
        }
    }

    public void change_thirst(float amount)
    {
        water += amount;

        if(deduction_amount > 1)
        {
            deduction_amount--;
        }
    }

    public float thirst_value()
    {
            return water;
    }

    public float hunger_value()
    {
            return food;
    }

    public float hygiene_value()
    {
            return hygiene;
    }

    void uiChanges()
    {           
            // Icons appear only below 75. Colors: white above 50, yellow from 25 up to 50, red at
            // 25 or below.
            if(water < 75f)
            {
                flashingIcon(thirst_icon, water);
            }else if(water >= 75f)
            {
                thirst_icon.SetActive(false);
            }

            if(food < 75f)
            {
                flashingIcon(hunger_icon, food);
            }else if(food >= 75f)
            {
                hunger_icon.SetActive(false);
            }

            if(hygiene < 75f)
            {
                flashingIcon(hygiene_icon, hygiene);
            }else if(hygiene >= 75f)
            {
                hygiene_icon.SetActive(false);
            }

            // Colors are set every frame, even while the icon is hidden.
            if(water <= 50f && water > 25f){
                thirst_icon.GetComponent<Image>().color = Color.yellow;
            }else if(water <= 25f){
                thirst_icon.GetComponent<Image>().color = Color.red;
            }else{
                thirst_icon.GetComponent<Image>().color = Color.white;
            }

            if(food <= 50f && food > 25f){
                hunger_icon.GetComponent<Image>().color = Color.yellow;
            }else if(food <= 25f){
                hunger_icon.GetComponent<Image>().color = Color.red;
            }else{
                hunger_icon.GetComponent<Image>().color = Color.white;
            }

            if(hygiene <= 50f && hygiene > 25f){
                hygiene_icon.GetComponent<Image>().color = Color.yellow;
            }else if(hygiene <= 25f){
                hygiene_icon.GetComponent<Image>().color = Color.red;
            }else{
                hygiene_icon.GetComponent<Image>().color = Color.white;
            }

    }

    /// <summary>
    /// Blinks an icon: it stays on while the shared timer is below frequency, turns off after that,
    /// and the timer resets after twice that time. For example, a value of 30 gives 1 s on and 1 s
    /// off. Values from 50 up to 75 use the slowest blink of 2 s.
    /// </summary>
    void flashingIcon(GameObject obj, float value)
    {
        timer += Time.deltaTime;
        var frequency = 0f;

        if(value >= 50f)
        {
            frequency = 2f;
        }else if(value < 50f && value >= 25f){
            frequency = 1f;
        }else if(value >= 10f && value < 25f){
            frequency = 0.75f;
        }else{
            frequency = 0.5f;
        }
            if(timer < frequency)
            {
                 obj.SetActive(true);
            }else
            {
                 obj.SetActive(false);
            }

            if(timer > (frequency*2))
            {
                 timer = 0f;
            }
    }

    void babyCrying()
    {
        AudioSource stomach_sig = stomach_growl.GetComponent<AudioSource>();
        
        // Low food, water or hygiene starts the crying loop. Low food also starts the stomach
        // growl, and food at 75 or above stops it.
        if((water < 75f || food < 75f || (hygiene < 75f) && return_is_dead() == false))
        {
            if(food < 75f && stomach_sig.isPlaying == false)
            {
                stomach_sig.Play();
            }else if(food >= 75f){
                stomach_sig.Stop();
            }
            
            if(crying.isPlaying == false)
            {
               crying.Play();
            }

        }else if(food > 125f && stomach_sig.isPlaying == false)
        {
            // Reached when no meter is below 75 but the caller saw an unhappy state, meaning food
            // or water is at 150 or more. Food above 125 then triggers the growl.
            stomach_sig.Play();
        }else
        {
            crying.Stop();
        }
    }

    /// <summary>
    /// Grows the head by 1% of its base size for each unit of the larger overshoot above 100. For
    /// example, food 150 and water 120 give a growth of 50, so the width becomes 13.56 + 6.78 =
    /// 20.34, which is 1.5 times the base. At 200 the sprite is cleared.
    /// </summary>
    void head_explosion()
    {
           if(food > 100f || water > 100f)
           {
                var food_over = food - 100f;
                var water_over = water - 100f;
                var base_width = 13.55953f;
                var width_step = base_width/100f;
                var base_height = 12.06357f;
                var height_step = base_height/100f;

                   if(food_over > 0f || water_over > 0f)
                   {
                       var growth_percent = 0f;

                       if(food_over > water_over){
                            growth_percent = food_over;
                       }else{
                            growth_percent = water_over;
                       }

                       if(food >= 200f || water >= 200f)
                       {
                             Debug.Log("NO HEAD");
                             baby_head.sprite = null;
                       }
                      baby_head_obj.transform.localScale = new Vector3(base_width + (width_step*growth_percent),base_height + (height_step*growth_percent),1f);
                   }
           }else
           {
               // Restores the base scale once both food and water are at or below 100.
               baby_head_obj.transform.localScale = new Vector3(13.55953f,12.06357f,1f);
           }

    }


}
