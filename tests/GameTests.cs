/*
 * Plays the game through Commands.Run on the scene that GameScene builds and checks the result
 * through GameObject.Find, which sees only active objects, and through the engine's text screen.
 * The engine keeps its objects, input and random generator in static state, so each test starts
 * from a freshly loaded scene and a fixed seed set in the constructor. Time passes only in whole
 * frames of 1/60 s, so a wait of s seconds runs round(s x 60) frames, and at least one.
 */
using System;
using System.Linq;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, played with the start's commands on the scene it builds,
/// then the rules that these rest on. The seed fixes the waves: with 10 a spy plane comes first and
/// nothing ends the game for 19 s.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Commands.Load removes the previous test's objects and already runs one frame, so the seed
    /// governs random draws from the next frame on.
    /// </summary>
    public GameTests()
    {
        Commands.Load();
        UnityEngine.Random.InitState(10);
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands)
        {
            // Run returns null only for an accepted command; the usage text or a missing button
            // message fails here.
            Assert.Null(Commands.Run(command));
        }
    }

    static bool Shown(string name)
    {
        // Find returns only active objects, so this holds exactly while the object and all its
        // parents are active.
        return GameObject.Find(name) != null;
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static AudioSource Sound(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>();
    }

    static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    static int Count(string name)
    {
        // Counts copies made by Instantiate among active objects; the template itself never
        // appears on the screen.
        return Engine.Screen().Split('\n').Count(line => line.StartsWith(name + "(Clone) at"));
    }

    static Baby Baby
    {
        get { return (Baby)UnityEngine.Object.FindObjectOfType(typeof(Baby)); }
    }

    // The score text stays set while the game GUI is hidden.
    static int Score
    {
        get { return int.Parse(((GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager))).score_text.text); }
    }

    static (string, string, string) Stock()
    {
        return (Text("Food Stock"), Text("Nappy Stock"), Text("Juice Stock"));
    }

    // Frames until the condition holds, for 30 s at the most.
    static void Until(Func<bool> condition)
    {
        // 1800 frames are 30 s at 60 frames a second; on timeout it returns without failing and
        // the next assertion decides.
        for (int i = 0; i < 1800 && !condition(); i++)
        {
            Play("wait 0");
        }
    }

    static void Shoot(string name)
    {
        // The tank covers 500 units a second, so distance / 500 is how long to hold the arrow: an
        // enemy 250 units to the right gives press RightArrow 0.5, 30 frames, then one frame of
        // Space.
        var distance = At(name + "(Clone)").x - At("Tank").x;
        Play((distance > 0f ? "press RightArrow " : "press LeftArrow ") + (Math.Abs(distance) / 500f).ToString(CultureInfo.InvariantCulture), "press Space");
    }

    [Fact]
    public void Menu_leads_to_the_game_help_and_quitting()
    {
        Assert.True(Shown("Main Menu") && Sound("Music").isPlaying);
        Assert.Equal(0.65f, Sound("Music").volume, 3);
        Play("click How To Play");
        Assert.True(Shown("Help") && !Shown("Main Menu"));
        Play("click Back");
        Assert.True(Shown("Main Menu") && !Shown("Help"));
        Play("click Play");
        Assert.True(!Shown("Main Menu") && Shown("Game GUI") && Shown("Baby") && Shown("Enemy Manager"));
        Assert.True(Sound("Siren").isPlaying);
        Play("wait 1");
        Assert.InRange(Sound("Music").volume, 0.1f, 0.15f);
        Play("wait 0.5", "press Escape");
        Assert.Equal(0f, Sound("Music").volume);
        Assert.True(Engine.quitting);
        Commands.Load();
        Play("click Quit");
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void Tank_moves_and_fires_at_most_every_0_275_seconds()
    {
        Play("click Play", "press RightArrow 1");
        // One second right at 500 units a second: 1000 to 1500.
        Assert.Equal(1500f, At("Tank").x, 0);
        Play("press LeftArrow 1");
        Assert.Equal(1000f, At("Tank").x, 0);
        // Holding Space for 60 frames and pressing once more leaves 4 bullets in the scene.
        Play("press Space 1", "press Space");
        Assert.Equal(4, Count("Bullet"));
        var height = At("Bullet(Clone)").y;
        Play("wait 0.5");
        Assert.True(At("Bullet(Clone)").y > height);
        Play("wait 4");
        Assert.Equal(0, Count("Bullet"));
    }

    [Fact]
    public void Ten_seconds_outside_the_mission_area_end_the_game()
    {
        // 0.7 s left moves the tank 350 units, from 1000 to 650, out of the mission area; after 5
        // s the countdown reads 4.
        Play("click Play", "press LeftArrow 0.7", "wait 5");
        Assert.StartsWith("You are outside the mission area. You will fail your mission if you do not return in 4.", Text("Bounds"));
        Play("press RightArrow 0.7");
        Assert.False(Shown("Bounds"));
        Play("press LeftArrow 0.7");
        Assert.StartsWith("You are outside the mission area. You will fail your mission if you do not return in 9.", Text("Bounds"));
        // 9.5 s outside are not enough; the next half second reaches 10 s and ends the game, after
        // which the arrow no longer moves the tank from 650.
        Play("wait 9.5");
        Assert.False(Shown("Game Over"));
        Play("wait 0.5", "press RightArrow 1");
        Assert.Equal("Due to your negligence, your country died!", Text("Game Over"));
        Assert.True(Shown("Nuke") && Sound("Nuke Sound").isPlaying);
        Assert.Equal(650f, At("Tank").x, 0);
    }

    [Fact]
    public void Supply_keys_drop_parcels_while_stock_lasts()
    {
        Play("click Play");
        Assert.Equal(("3", "1", "2"), Stock());
        // Each press is one frame; the second Q finds no nappy left and drops nothing.
        Play("press E", "press Q", "press W", "press Q", "wait 0");
        Assert.Equal(("2", "0", "1"), Stock());
        Assert.Equal((1, 1, 1), (Count("Food"), Count("Nappy"), Count("Juice")));
        Assert.Equal((303f, 130f), (At("Food(Clone)").x, At("Food(Clone)").z));
    }

    [Fact]
    public void Parcels_that_reach_the_baby_are_delivered()
    {
        Play("click Play", "press E", "press Q", "press W", "wait 6");
        Assert.Equal(0, Count("Food") + Count("Nappy") + Count("Juice"));
        Assert.Equal((124f, 123f, 131f), (MathF.Round(Baby.hunger_value()), MathF.Round(Baby.hygiene_value()), MathF.Round(Baby.thirst_value())));
        Assert.True(Sound("Drinking Sound").isPlaying);
        Assert.Equal(65, Score);
    }

    [Fact]
    public void The_baby_drains_and_dies_of_neglect()
    {
        Play("click Play", "wait 2.5");
        Assert.True(Baby.hunger_value() < 100f && Baby.thirst_value() < 100f && Baby.hygiene_value() == 100f);
        Assert.Equal("baby happy", Baby.baby_head.sprite.name);
        Baby.change_hunger(-30f);
        Play("wait 0", "wait 0");
        Assert.True(Sound("Stomach Growl").isPlaying);
        // Hygiene at 0 alone ends the game with the baby's message and hides the game GUI within
        // one frame.
        Baby.change_hygiene(-100f);
        Play("wait 0");
        Assert.Equal("baby dead", Baby.baby_head.sprite.name);
        Assert.Equal("Due to your negligence, your baby died.", Text("Game Over"));
        Assert.False(Shown("Game GUI"));
    }

    [Fact]
    public void Enemies_come_at_the_top_until_the_game_is_over()
    {
        Play("click Play", "wait 0.8");
        Assert.Equal(0, Count("Spy Plane"));
        Until(() => Count("Spy Plane") > 0);
        Assert.Equal(750f, At("Spy Plane(Clone)").y);
        ((Turret)UnityEngine.Object.FindObjectOfType(typeof(Turret))).set_game_over(true);
        Play("wait 8");
        Assert.Equal(0, Count("Bomb") + Count("Paratrooper") + Count("Spy Plane"));
    }

    // Seed 1 sends a bomb first, seed 2 a paratrooper.
    [Theory]
    [InlineData(1, "wait 2", "Bomb", 30, "Missile Death")]
    [InlineData(2, "wait 4", "Paratrooper", 15, "Paratrooper Death")]
    public void An_enemy_shot_from_the_tank_scores(int seed, string wait, string enemy, int points, string sound)
    {
        // Reseeds over the constructor's seed of 10 to choose the first enemy.
        UnityEngine.Random.InitState(seed);
        Play("click Play", wait);
        Shoot(enemy);
        var score = Score;
        Play("wait 3");
        Assert.Equal(0, Count(enemy) + Count("Bullet"));
        Assert.True(Sound(sound).isPlaying);
        // The 3 s wait also adds 2 or 3 of the per second points, leaving exactly points for the
        // kill.
        Assert.InRange(Score, score + points + 2, score + points + 3);
    }

    [Fact]
    public void A_spy_plane_drops_a_leaflet_that_costs_points_until_the_tank_takes_it()
    {
        Play("click Play", "wait 4.5");
        var start = At("Spy Plane(Clone)").x;
        Play("wait 0.5");
        var plane = GameObject.Find("Spy Plane(Clone)").transform;
        // 125 units in 0.5 s is 250 units a second, and the x scale is negative while the plane
        // moves right.
        Assert.Equal(125f, Math.Abs(plane.position.x - start), 0);
        Assert.Equal(plane.position.x > start, plane.localScale.x < 0f);
        Assert.Equal(1, Count("Leaflet"));
        Play("press LeftArrow 0.5", "wait 1");
        Assert.Equal(0, Count("Spy Plane"));
        Play("wait 9.5");
        var leaflet = GameObject.Find("Leaflet(Clone)");
        Assert.True(leaflet.transform.position.y <= 224f);
        var score = Score;
        Play("wait 3");
        // Three seconds add 3 and the leaflet on the ground costs 10.
        Assert.Equal(score + 3 - 10, Score);
        // 0.545 s rounds to 33 frames, taking the tank back over the leaflet; the destroyed
        // leaflet then converts to false.
        Play("press RightArrow 0.545");
        Assert.False(leaflet);
        Assert.True(Sound("Destroy Sound").isPlaying);
    }

    [Fact]
    public void The_score_counts_seconds_and_ends_the_game_at_zero()
    {
        Play("click Play", "wait 1.5");
        Assert.Equal(1, Score);
        Assert.False(Shown("Game Over"));
        // Until waits for the game over screen; one more frame shows the score at 0 and the
        // country message.
        Until(() => Shown("Game Over"));
        Play("wait 0");
        Assert.Equal(0, Score);
        Assert.Equal("Due to your negligence, your country died!", Text("Game Over"));
        Play("wait 1.5");
        // 1.5 s after the game ends the music is back at 0.65, after the drop seen during play.
        Assert.InRange(Sound("Music").volume, 0.65f, 0.66f);
    }

    [Fact]
    public void Restart_loads_the_scene_anew()
    {
        // Leaving the area for 10 s ends the game so Restart can be clicked; it returns to the
        // main menu, and a second Play finds score, stock and stats at their start.
        Play("click Play", "press E", "press LeftArrow 0.7", "wait 10");
        Play("click Restart");
        Assert.True(Shown("Main Menu"));
        Play("click Play");
        Assert.Equal(0, Score);
        Assert.Equal(("3", "1", "2"), Stock());
        // Hunger alone is rounded: it drains from the start, while thirst and hygiene do not drain
        // yet.
        Assert.Equal((100f, 100f, 100f), (MathF.Round(Baby.hunger_value()), Baby.thirst_value(), Baby.hygiene_value()));
    }

    [Fact]
    public void Supplies_refill_each_at_its_pace_up_to_the_starting_stock()
    {
        Play("click Play", "wait 5");
        Assert.Equal(("3", "1", "2"), Stock());
        // Counting from the presses, food returns after about 2.3 s, juice after about 3.5 s and
        // nappies after about 3.8 s, and none goes past its starting stock.
        Play("press E", "press Q", "press W", "wait 2");
        Assert.Equal(("2", "0", "1"), Stock());
        Play("wait 0.3");
        Assert.Equal(("3", "0", "1"), Stock());
        Play("wait 1");
        Assert.Equal(("3", "0", "1"), Stock());
        Play("wait 0.2");
        Assert.Equal(("3", "0", "2"), Stock());
        Play("wait 0.3");
        Assert.Equal(("3", "1", "2"), Stock());
    }

    [Fact]
    public void Stats_drain_one_by_one_then_faster_until_deliveries_slow_them()
    {
        // Hunger starts draining before 1.9 s, thirst before 3.9 s and hygiene before 6.1 s.
        Play("click Play", "wait 1.9");
        Assert.True(Baby.hunger_value() < 100f && Baby.thirst_value() == 100f && Baby.hygiene_value() == 100f);
        Play("wait 2");
        Assert.True(Baby.thirst_value() < 100f && Baby.hygiene_value() == 100f);
        Play("wait 2.2");
        Assert.True(Baby.hygiene_value() < 100f);
        Play("wait 5");
        // After about 11 s water drains 2 a second; a change of 0 through change_thirst halves
        // that to 1, and one through change_hunger leaves it at 1.
        Assert.Equal(2f, Drain(), 2);
        Baby.change_thirst(0f);
        Assert.Equal(1f, Drain(), 2);
        Baby.change_hunger(0f);
        Assert.Equal(1f, Drain(), 2);
    }

    static float Drain()
    {
        var water = Baby.thirst_value();
        Play("wait 1");
        return water - Baby.thirst_value();
    }

    // Water does not drain in the first 2 s, so each value holds exactly for the frame.
    [Fact]
    public void Icons_mood_and_head_follow_the_stats()
    {
        Play("click Play");
        var icon = Baby.thirst_icon.GetComponent<Image>();
        // The icon turns yellow at 50 and red at 25; half a unit above each keeps the earlier
        // colour.
        foreach (var (water, colour) in new[] { (50.5f, Color.white), (50f, Color.yellow), (25.5f, Color.yellow), (25f, Color.red) })
        {
            Water(water);
            Assert.Equal(colour, icon.color);
        }
        // The head is sad at 75 and below and at 150 and above, happy between.
        foreach (var (water, sprite) in new[] { (75.5f, "baby happy"), (75f, "baby sad"), (149.5f, "baby happy"), (150f, "baby sad") })
        {
            Water(water);
            Assert.Equal(sprite, Baby.baby_head.sprite.name);
        }
        // 1.5 times the built scale of (13.55953, 12.06357), rounded to two places.
        Assert.Equal((20.34f, 18.1f), (MathF.Round(Baby.baby_head_obj.transform.localScale.x, 2), MathF.Round(Baby.baby_head_obj.transform.localScale.y, 2)));
        Water(74f);
        // Water at 74 starts the baby's own AudioSource.
        Assert.True(Sound("Baby").isPlaying);
        Baby.change_hygiene(-26f);
        // With hygiene lowered by 26 and water at 200, the stink lines show, the head explodes
        // with no sprite left and the game ends.
        Water(200f);
        Assert.True(Shown("Stink Line 1") && Sound("Head Explosion").isPlaying);
        Assert.Null(Baby.baby_head.sprite);
        Assert.Equal("Due to your negligence, your baby died.", Text("Game Over"));
    }

    static void Water(float water)
    {
        // Changing by the difference sets thirst exactly to the target before the single frame.
        Baby.change_thirst(water - Baby.thirst_value());
        Play("wait 0");
    }

    [Fact]
    public void Nothing_is_delivered_once_the_baby_is_dead()
    {
        // Juice and food are dropped just before hygiene kills the baby; 7 s later both are gone,
        // hunger and thirst are unchanged, and the score shows 7 gained and 25 lost.
        Play("click Play", "press W", "wait 6", "press W", "press E");
        Baby.change_hygiene(-100f);
        Play("wait 0");
        var stats = (Baby.hunger_value(), Baby.thirst_value());
        var score = Score;
        Play("wait 7");
        Assert.Equal(0, Count("Food") + Count("Juice"));
        Assert.Equal(stats, (Baby.hunger_value(), Baby.thirst_value()));
        Assert.Equal(score + 7 - 25, Score);
    }
}
