/*
 * Runs the menu-to-play flow, the score, the music and the siren. Until startGame runs, is_running
 * is false: the baby, GUI and enemy spawner objects are kept inactive and menu music plays. Once
 * running, it turns those on, loops the siren, adds one point per second and continues the music
 * fade-out. Projectiles change the score through changeScore and play their sounds through
 * PlayOnDestroy. When the baby dies or the Turret reports game over, the music is restarted and
 * faded up. restartLevel reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
     Baby baby;
     Turret turret;

     public GameObject baby_manager;
     public GameObject game_gui;
     public GameObject enemy_manager;
     public GameObject main_menu;
     public GameObject music_source;
     public GameObject play_gui;
     public GameObject siren_audio;

     public AudioSource destroy_sfx;
     public AudioSource drinking_sfx;
     public AudioSource paratrooper_death;
     public AudioSource missile_death;


     public Button button;
     public Text score_text;

     /// <summary>
     /// Only startGame sets this to true; restartLevel resets all state by reloading the scene.
     /// </summary>
     bool is_running = false;
     /// <summary>
     /// Set by fadeOut and cleared when the volume reaches 0, so Update keeps the fade going after
     /// startGame's single call.
     /// </summary>
     bool fading_out = false;
     bool fading_in = false;
     /// <summary>
     /// Arms the score-based loss once the score has reached 2. For example, a lost juice before
     /// then cannot end the game.
     /// </summary>
     bool has_started = false;

     int score = 0;
     float score_timer = 0f;
    // Start is called before the first frame update
    void Start()
    {
         baby = (Baby)FindObjectOfType(typeof(Baby));
         turret = (Turret)FindObjectOfType(typeof(Turret));
    }

    // Update is called once per frame
    void Update()
    {
        score_text.text = score.ToString();

        if(score > 1)
        {
            has_started = true;
        }

        if(is_running){
                if(siren_audio.GetComponent<AudioSource>().isPlaying == false)
                {
                       siren_audio.GetComponent<AudioSource>().Play();
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    quitGame();
                }

               // Continues the fade started in startGame, at 0.5 volume per second, until the
               // volume reaches 0.
               if(fading_out)
               {
                   fadeOut(music_source.GetComponent<AudioSource>());
               }

                baby_manager.SetActive(true);
                main_menu.SetActive(false);
                game_gui.SetActive(true);
                enemy_manager.SetActive(true);
                score_timer += Time.deltaTime;

                // After the score has passed 1, falling to 0 or below ends the game through the
                // Turret and pins the score at 0.
                if(score <= 0 && has_started == true)
                {
                     turret.set_game_over(true);
                     score = 0;
                }
                
                // Restarts the music if it has stopped and raises it toward 0.65. The per-second
                // score tick below is not gated by this check.
                if(baby.return_is_dead() == true || turret.return_game_over() == true)
                {
                     Debug.Log("Game over music");

                     if(music_source.GetComponent<AudioSource>().isPlaying == false)
                     {
                         music_source.GetComponent<AudioSource>().Play();
                     }
                     fadeIn(music_source.GetComponent<AudioSource>());
               }

                if(score_timer > 1f)
                {
                     score ++;
                     score_timer = 0f;
                }
          }else
          {
               Debug.Log("Not is running");
               // Menu state: music plays while neither the baby nor the Turret reports an ending.
               if(baby.return_is_dead() == false && turret.return_game_over() == false && music_source.GetComponent<AudioSource>().isPlaying == false)
               {
                  Debug.Log("Play music");
                  music_source.GetComponent<AudioSource>().Play();
               }else if(baby.return_is_dead() == true || turret.return_game_over() == true)
               {
                  if(music_source.GetComponent<AudioSource>().isPlaying == false)
                    {
                         music_source.GetComponent<AudioSource>().Play();
                    }
                  fadeIn(music_source.GetComponent<AudioSource>()); 
               }

               baby_manager.SetActive(false);
               game_gui.SetActive(false);
               enemy_manager.SetActive(false);
          }
    }

    public void restartLevel()
    {
        // Reloads the current scene by build index, which rebuilds every component along with its
        // score and flags.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void startGame()
    {
        fadeOut(music_source.GetComponent<AudioSource>());
        is_running = true;
    }

    public void howToPlay()
    {
        main_menu.SetActive(false);
        play_gui.SetActive(true);
    }

    public void quitGame()
    {
         Application.Quit();
    }

    public void resetScore()
    {
        score = 0;
        score_timer = 0f;
     }

     public void changeScore(int amount)
     {
         score += amount;
     }

     public void backToMainMenu()
     {
         play_gui.SetActive(false);
         main_menu.SetActive(true);
     }

     /// <summary>
     /// Performs one fade step per call, so it must be called every frame to finish. The volume
     /// &gt; 0 check stops it from lowering further once silent.
     /// </summary>
     public void fadeOut(AudioSource track)
     {
         fading_out = true;
         if(track.volume > 0f)
         {
             track.volume  -= (0.5f * Time.deltaTime);
         }

         if(track.volume <= 0f)
                 {
                      fading_out = false;
                 }
     }
     
     /// <summary>
     /// Raises the volume by 0.5 per second up to 0.65; starting from 0, that takes about 1.3 s.
     /// </summary>
     public void fadeIn(AudioSource track)
     {
           fading_in = true;
                     if(track.volume < 0.65)
                     {
                         track.volume  += (0.5f * Time.deltaTime);
                     }

                     if(track.volume >= 0.65)
                                 {
                                      fading_in = false;
                                 }
     }

     /// <summary>
     /// Plays on a source owned by the GameManager, so the sound continues after the calling object
     /// is destroyed.
     /// </summary>
     public void PlayOnDestroy(AudioSource destroy_sound)
     {
          destroy_sound.Play();
     }

}
