/*
 * Builds in code the objects of scene 0, which Commands.Load registers with the engine, and wires
 * them into GameManager, Baby, Turret, EnemyController and PlayervBaby by setting their fields and
 * the buttons' listeners. Small helpers below Build each create one object or add one part to it,
 * and Prefab turns an object into a template that only Instantiate copies. Engine.Load runs Build
 * after the old scene is removed and wakes the scene only afterwards, so every field set here is
 * in place before any Awake reads it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's Unity scene holds: an object for each field that the scripts read,
/// every public field wired, the buttons wired to GameManager, two cameras, the ground and the
/// prefabs. Sprites are blank placeholders with a name.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Objects start active unless hidden here, and the engine's Wake skips hidden ones until
    /// SetActive(true) wakes them.
    /// </summary>
    public static void Build()
    {
        var manager = Make("Game Manager").AddComponent<GameManager>();
        manager.music_source = Make("Music");
        // The GameManager field holds the object, so the volume is set on the source that Sound
        // returns; the menu check expects 0.65 before play.
        Sound(manager.music_source).volume = 0.65f;
        manager.destroy_sfx = Sound(Make("Destroy Sound"));
        manager.drinking_sfx = Sound(Make("Drinking Sound"));
        manager.paratrooper_death = Sound(Make("Paratrooper Death"));
        manager.missile_death = Sound(Make("Missile Death"));

        manager.main_menu = Make("Main Menu");
        // Only the Play button is kept in a field; the other buttons need nothing but their
        // listener.
        manager.button = Button("Play", manager.main_menu, manager.startGame);
        Button("How To Play", manager.main_menu, manager.howToPlay);
        Button("Quit", manager.main_menu, manager.quitGame);
        manager.play_gui = Make("Help");
        Button("Back", manager.play_gui, manager.backToMainMenu);
        // While hidden, GameObject.Find skips this panel and its Back button, so a click on Back
        // gives the missing button message.
        manager.play_gui.SetActive(false);

        var game_gui = manager.game_gui = Make("Game GUI");
        // Score, stock texts, siren and icons are children of Game GUI, so hiding Game GUI hides
        // them all through activeInHierarchy.
        manager.score_text = Make("Score", game_gui).AddComponent<Text>();
        // PlayervBaby sits on the siren, whose AudioSource its Awake reads.
        manager.siren_audio = Make("Siren", game_gui);
        Sound(manager.siren_audio);
        var supplies = manager.siren_audio.AddComponent<PlayervBaby>();
        supplies.food_text = Make("Food Stock", game_gui).AddComponent<Text>();
        supplies.nappy_text = Make("Nappy Stock", game_gui).AddComponent<Text>();
        supplies.juice_text = Make("Juice Stock", game_gui).AddComponent<Text>();

        // One game over screen and one text serve both Baby and Turret.
        var game_over = Make("Game Over");
        var game_over_text = game_over.AddComponent<Text>();
        // resetScore runs before restartLevel, in the order this listener calls them.
        Button("Restart", game_over, () => { manager.resetScore(); manager.restartLevel(); });
        game_over.SetActive(false);

        // At (320, 300) the baby lies inside the Baby Camera's view: |320 - 320| = 0 <= 100 x 1
        // and |300 - 280| = 20 <= 100.
        var baby = Make("Baby", null, 320f, 300f).AddComponent<Baby>();
        manager.baby_manager = baby.gameObject;
        Sound(baby.gameObject);
        baby.game_over_screen = game_over;
        baby.game_gui = game_gui;
        baby.game_over_text = game_over_text;
        baby.stink_line_1 = Make("Stink Line 1", baby.gameObject);
        baby.stink_line_2 = Make("Stink Line 2", baby.gameObject);
        baby.hunger_icon = Make("Hunger Icon", game_gui);
        baby.thirst_icon = Make("Thirst Icon", game_gui);
        baby.hygiene_icon = Make("Hygiene Icon", game_gui);
        baby.hunger_icon.AddComponent<Image>();
        baby.thirst_icon.AddComponent<Image>();
        baby.hygiene_icon.AddComponent<Image>();
        // Make sets the world position, so the head sits at (320, 300) whatever its parent.
        baby.baby_head_obj = Make("Baby Head", baby.gameObject, 320f, 300f);
        // The icons check expects this scale to become (20.34, 18.1), 1.5 times these values,
        // after its water steps.
        baby.baby_head_obj.transform.localScale = new Vector3(13.55953f, 12.06357f, 1f);
        baby.baby_head_obj.AddComponent<Animator>();
        baby.baby_head = baby.baby_head_obj.AddComponent<SpriteRenderer>();
        baby.baby_happy = baby.baby_head.sprite = new Sprite { name = "baby happy" };
        baby.baby_sad = new Sprite { name = "baby sad" };
        baby.baby_dead = new Sprite { name = "baby dead" };
        baby.stomach_growl = Make("Stomach Growl", baby.gameObject);
        Sound(baby.stomach_growl);
        baby.head_explo_sfx = Sound(Make("Head Explosion", baby.gameObject));

        // Half width is 320 x 327.5 / 320 = 327.5, so this camera sees x from 695 to 1350 and y
        // from 130 to 770; the same camera is handed to every bomb.
        var camera = Camera("Turret Camera", 1022.5f, 450f, 320f, 327.5f / 320f);
        Camera("Baby Camera", 320f, 280f, 100f, 1f);
        // A solid box with no rigidbody: a solid body that would enter x 672.5 to 1372.5, y 160 to
        // 200 is put back and stopped.
        Box(Make("Ground", null, 1022.5f, 180f), 700f, 40f, false);

        var tank = Make("Tank", null, 1000f, 220f);
        tank.tag = "Player";
        // The tank's box is a trigger, so the ground never stops it; its bottom at 200 meets the
        // ground's top at 200, and Overlap needs a strict gap: |220 - 180| x 2 = 80 < 40 + 40
        // fails.
        Box(tank, 80f, 40f, true);
        Sound(tank);
        tank.AddComponent<SpriteRenderer>();
        var turret = tank.AddComponent<Turret>();
        // A 10 by 20 trigger box on a rigidbody without gravity, so a bullet keeps its velocity.
        turret.bullet = Prefab("Bullet", 10f, 20f, true);
        turret.bullet.tag = "Bullet";
        turret.bullet.AddComponent<Rigidbody>().useGravity = false;
        turret.bullet.AddComponent<Bullet>();
        turret.game_gui = game_gui;
        turret.game_over_gui = game_over;
        turret.game_over_text = game_over_text;
        turret.bounds_GUI = Make("Bounds");
        turret.bounds_text = turret.bounds_GUI.AddComponent<Text>();
        turret.bounds_GUI.SetActive(false);
        turret.nuke_image = Make("Nuke");
        turret.nuke_image.AddComponent<Image>();
        turret.nuke_image.SetActive(false);
        turret.nuke_sound = Make("Nuke Sound");
        Sound(turret.nuke_sound);

        // The enemies check expects the first spy plane at y 750, this object's height.
        var enemies = Make("Enemy Manager", null, 1022.5f, 750f).AddComponent<EnemyController>();
        manager.enemy_manager = enemies.gameObject;
        enemies.bomb = Prefab("Bomb", 30f, 30f, true);
        enemies.bomb.AddComponent<Bomb>().cameras = camera;
        enemies.para = Prefab("Paratrooper", 30f, 30f, true);
        enemies.para.AddComponent<Rigidbody>();
        enemies.para.AddComponent<Paratrooper>();
        // The leaflet is reachable only through the spy plane's field; its solid box on a gravity
        // rigidbody makes it fall and stop on the ground.
        var leaflet = Prefab("Leaflet", 20f, 20f, false);
        leaflet.AddComponent<Rigidbody>();
        leaflet.AddComponent<Propaganda>().destroy_sfx = manager.destroy_sfx;
        enemies.plane = Prefab("Spy Plane", 60f, 30f, true);
        // The leaflet check reads the sign of this x scale against the plane's direction.
        enemies.plane.transform.localScale = new Vector3(30f, 30f, 1f);
        enemies.plane.AddComponent<SpyPlane>().propaganda = leaflet;

        // Supply prefabs get no size, so they have no box collider.
        supplies.baby_food_prefab = Prefab("Food");
        supplies.baby_food_prefab.AddComponent<Rigidbody>();
        supplies.baby_food_prefab.AddComponent<BabyFood>();
        supplies.nappy_prefab = Prefab("Nappy");
        supplies.nappy_prefab.AddComponent<Rigidbody>();
        supplies.nappy_prefab.AddComponent<Nappy>();
        supplies.juice_prefab = Prefab("Juice");
        supplies.juice_prefab.AddComponent<Rigidbody>();
        Sound(supplies.juice_prefab);
        supplies.juice_prefab.AddComponent<Juice>();
    }

    /// <summary>
    /// Each new GameObject adds itself to the engine's object list; the position is a world
    /// position, and a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.position = new Vector3(x, y, 0f);
        return obj;
    }

    static AudioSource Sound(GameObject obj)
    {
        return obj.AddComponent<AudioSource>();
    }

    static Button Button(string name, GameObject parent, UnityEngine.Events.UnityAction call)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    static Camera Camera(string name, float x, float y, float size, float aspect)
    {
        var camera = Make(name, null, x, y).AddComponent<Camera>();
        camera.orthographicSize = size;
        camera.aspect = aspect;
        return camera;
    }

    static void Box(GameObject obj, float width, float height, bool trigger)
    {
        var box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1f);
        box.isTrigger = trigger;
    }

    // A prefab with a renderer, and a box when a size is given.
    static GameObject Prefab(string name, float width = 0f, float height = 0f, bool trigger = false)
    {
        var prefab = Make(name);
        prefab.AddComponent<SpriteRenderer>();
        if (width > 0f)
        {
            Box(prefab, width, height, trigger);
        }
        // Taken out of the object list, the template is never woken or stepped; only copies made
        // by Instantiate, named with (Clone), join the scene, which is how the checks count them.
        Engine.Prefab(prefab);
        return prefab;
    }
}
