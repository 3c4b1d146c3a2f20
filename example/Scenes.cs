/*
 * Fills Engine.scenes with builders for the main menu, the two levels and the cutscene. Each
 * builder makes its objects and wires the scripts' public fields to them. Host.Start calls
 * Register and then Engine.Load runs a builder by name, while SceneManager.LoadScene in the
 * scripts names the next one to build. lvl1 and lvl2 share one layout: the player at the origin
 * facing +z, the enemy at z 40, a cutscene trigger at z 55 and a static wall at z 65.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the scenes that the scripts name, with their public fields set as a level designer would set
/// them. The player looks along +z; a level's objects stand ahead of it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Assigning through the dictionary indexer overwrites any builder already stored, so the
    /// repeat call from each Host.Start does not throw.
    /// </summary>
    public static void Register()
    {
        // Only the main menu starts shown, and Play, Level2 and Quit are the only buttons a click
        // line can press here, so "click Restart" on this scene gets Host's no-menu reply.
        Engine.scenes["MainMenu"] = () => Menu("MainMenu", true, "Play", "Level2", "Quit");
        Engine.scenes["lvl1"] = Level;
        Engine.scenes["lvl2"] = Level;
        Engine.scenes["cutscene"] = Cutscene;
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        go.transform.parent = parent?.transform;
        return go;
    }

    /// <summary>
    /// Each sound gets a clip of its own name. The stub AudioSource reports isPlaying for length
    /// seconds of unscaled time after Play and logs that name in AudioSource.played, which
    /// Host.Status and the tests read.
    /// </summary>
    static AudioSource Sound(GameObject go, string name, float length = 0.5f)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name, length = length };
        return source;
    }

    /// <summary>
    /// Size is the full extent on each axis, so the player's 1 by 2 by 1 box reaches half a unit
    /// out in x and z. Trigger boxes are used only for the taunt and cutscene zones.
    /// </summary>
    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A panel with the menu script; each button is a child named after the menu method it calls.
    /// </summary>
    static GameObject Menu(string name, bool shown, params string[] buttons)
    {
        GameObject panel = Make(name);
        panel.AddComponent<menu>();
        foreach (string button in buttons)
        {
            Make(button, parent: panel);
        }
        panel.SetActive(shown);
        return panel;
    }

    /// <summary>
    /// The Text holds a gun's reserve count and the Animator its rounds-in-gun trigger, so each gun
    /// reads both from one HUD object.
    /// </summary>
    static GameObject Hud(string name, bool shown)
    {
        GameObject hud = Make(name);
        hud.AddComponent<Text>();
        hud.AddComponent<Animator>();
        hud.SetActive(shown);
        return hud;
    }

    /// <summary>
    /// The Bullet tag is what the tests wait on to know every shot is gone. Both bullet kinds share
    /// one hit effect and one hole prefab.
    /// </summary>
    static GameObject Bullet(string name, GameObject hitEffect, GameObject hole)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = "Bullet";
        prefab.AddComponent<Rigidbody>();
        Box(prefab, 0.2f, 0.2f, 0.2f);
        bullet script = prefab.AddComponent<bullet>();
        script.HitEffect = hitEffect.GetComponent<ParticleSystem>();
        script.BulletHole = hole;
        return prefab;
    }

    static void Level()
    {
        GameObject hitEffect = Engine.Prefab("BulletHitEffect");
        hitEffect.AddComponent<ParticleSystem>();
        GameObject hole = Engine.Prefab("BulletHole");
        GameObject pistolBullet = Bullet("Bullet", hitEffect, hole);
        GameObject rifleBullet = Bullet("RifleBullet", hitEffect, hole);
        // Only the rifle bullet also carries BulletHoles, so a rifle shot on the wall leaves two
        // holes: one parented to the bullet and one left at the wall.
        rifleBullet.AddComponent<BulletHoles>().bulletHole = hole;

        // Host walks this body by setting its Rigidbody's velocity each frame at 6 units a second,
        // so one 0.02 s frame of W moves it 0.12 along z.
        GameObject player = Make("Player", 0, 1, 0);
        player.tag = "Player";
        Box(player, 1, 2, 1);
        player.AddComponent<Rigidbody>();
        Camera cam = Make("Camera", 0, 1.5f, 0, player).AddComponent<Camera>();
        // Shots start from this point, one and a half units ahead of the player, which the pistol
        // test checks as (0, 1, 1.5).
        Make("Emittor", 0, 1, 1.5f, player).tag = "Emittor";

        // Only the pistol HUD starts shown, matching the pistol as the only gun left active below.
        GameObject pistolHud = Hud("PistolBulletsHUD", true);
        GameObject rifleHud = Hud("RifleBulletsHUD", false);
        GameObject shotgunHud = Hud("ShotgunBulletsHUD", false);
        GameObject crossHair = Make("CrossHair");

        // All three guns sit under Weapons, which Pause and HealthHandler are given so they can
        // hide and show them as a group.
        GameObject weapons = Make("Weapons", parent: player);
        GameObject gun = Make("Pistol", parent: weapons);
        pistol p = gun.AddComponent<pistol>();
        p.pistolA = gun.AddComponent<Animator>();
        p.bulletA = pistolHud.GetComponent<Animator>();
        p.ReserveB = pistolHud.GetComponent<Text>();
        p.shotS = Sound(gun, "pistol-shot");
        p.fastShotS = Sound(gun, "pistol-fastshot");
        p.reloadS = Sound(gun, "pistol-reload");
        p.readyS = Sound(gun, "pistol-ready");
        p.emptyS = Sound(gun, "pistol-empty");
        p.bullet = pistolBullet;
        p.bulletSpeed = 100;

        gun = Make("Rifle", parent: weapons);
        rifle r = gun.AddComponent<rifle>();
        // The rifle alone gets the camera and crosshair. Holding Mouse1 drops the field of view
        // from 60 to 20 and hides the crosshair.
        r.PlayerCam = cam;
        r.CrossHair = crossHair;
        r.rifleA = gun.AddComponent<Animator>();
        r.bulletA = rifleHud.GetComponent<Animator>();
        r.ReserveB = rifleHud.GetComponent<Text>();
        r.shotS = Sound(gun, "rifle-shot");
        r.readyS = Sound(gun, "rifle-ready");
        r.reloadS = Sound(gun, "rifle-reload");
        r.shotEmptyS = Sound(gun, "rifle-empty");
        r.bullet = rifleBullet;
        r.bulletSpeed = 100;
        gun.SetActive(false);

        gun = Make("Shotgun", parent: weapons);
        shotgun s = gun.AddComponent<shotgun>();
        s.shotgunA = gun.AddComponent<Animator>();
        s.bulletA = shotgunHud.GetComponent<Animator>();
        s.ReserveB = shotgunHud.GetComponent<Text>();
        s.shotS = Sound(gun, "shotgun-shot");
        s.reloadS = Sound(gun, "shotgun-reload");
        s.readyS = Sound(gun, "shotgun-ready");
        s.shotEmptyS = Sound(gun, "shotgun-empty");
        // The shotgun fires the pistol's bullet prefab, so its shells show up as Bullet(Clone).
        s.bullet = pistolBullet;
        s.bulletSpeed = 100;
        gun.SetActive(false);

        // Per the tests, keys 1 to 3 show one gun with its HUD and set the damage to 25, 50 or 75.
        weaponhandler handler = Make("WeaponHandler").AddComponent<weaponhandler>();
        handler.Pistol = p.gameObject;
        handler.Rifle = r.gameObject;
        handler.Shotgun = s.gameObject;
        handler.PistolBulletsHUD = pistolHud;
        handler.RifleBulletsHUD = rifleHud;
        handler.ShotgunBulletsHUD = shotgunHud;

        Pause pause = Make("Pause").AddComponent<Pause>();
        pause.Weapons = weapons;
        // The pause and death menus share the buttons mMenu, Restart and Quit, and both start
        // hidden. A click reaches them only after their script shows them.
        pause.pauseMenu = Menu("PauseMenu", false, "mMenu", "Restart", "Quit");

        GameObject hearts = Make("Hearts");
        HealthHandler health = hearts.AddComponent<HealthHandler>();
        health.hearts = hearts.AddComponent<Animator>();
        health.hitSound = Sound(hearts, "hit");
        health.healthGain = Sound(hearts, "heal");
        health.deathmenu = Menu("DeathMenu", false, "mMenu", "Restart", "Quit");
        health.Weapons = weapons;

        Make("Cleaner").AddComponent<cleaner>();

        // It stands straight ahead in the player's path. Per the tests it wanders along z only,
        // with x staying 0.
        GameObject enemy = Make("BadGuy", 0, 1, 40);
        Box(enemy, 1, 2, 1);
        BadGuy1 badGuy = enemy.AddComponent<BadGuy1>();
        badGuy.Player = player;
        badGuy.BadGuyA = enemy.AddComponent<Animator>();
        badGuy.S1 = Sound(enemy, "enemy-shot");
        badGuy.S2 = Sound(enemy, "enemy-death", 1);
        badGuy.S3 = Sound(enemy, "enemy-hurt");
        badGuy.speed = 1;
        badGuy.startWaitTime = 1;
        badGuy.minZ = -2;
        badGuy.maxZ = 2;

        // The chicken and the horse stand four units to either side at z 8. The player lines up
        // with one by walking sideways, then heads forward.
        GameObject bird = Make("Chicken", -4, 1, 8);
        Box(bird, 1, 1, 1);
        chicken c = bird.AddComponent<chicken>();
        c.Player = player;
        c.ChickenA = bird.AddComponent<Animator>();
        c.S1 = Sound(bird, "chicken-squawk");
        c.S2 = Sound(bird, "chicken-death");
        c.speed = 0.5f;
        c.startWaitTime = 1;
        c.minZ = -1;
        c.maxZ = 1;

        GameObject mount = Make("Horse", 4, 1, 8);
        Box(mount, 1, 2, 2);
        horse h = mount.AddComponent<horse>();
        h.Player = player;
        h.S1 = Sound(mount, "horse-bump", 1);
        h.S2 = Sound(mount, "horse-hit", 1);

        GameObject pickup = Make("HealthPickup", 0, 1, -4);
        Box(pickup, 1, 1, 1);
        pickup.AddComponent<healthPickup>().Player = player;

        // This is a six-wide trigger at z 10, so walking straight ahead enters it.
        GameObject taunt = Make("TauntZone", 0, 1, 10);
        Box(taunt, 6, 4, 1, true);
        taunt.AddComponent<TauntZone>().TauntClip = Sound(taunt, "taunt", 2);

        // This is the only object that changes scene. At 0.12 units a frame, 600 frames of W carry
        // the player past it.
        GameObject end = Make("CutsceneTrigger", 0, 1, 55);
        Box(end, 6, 4, 1, true);
        end.AddComponent<cutscene1>();

        // The Static wall is 40 wide across the path at z 65, so a shot that misses everything
        // else lands here.
        GameObject wall = Make("Wall", 0, 2, 65);
        wall.tag = "Static";
        Box(wall, 40, 10, 1);
    }

    static void Cutscene()
    {
        GameObject screen = Make("Video");
        VideoPlayer video = screen.AddComponent<VideoPlayer>();
        // The stub video ends after 3 s of unscaled time, that is 150 frames of 0.02 s, and then
        // raises loopPointReached. Per the tests, the end menu then shows and the end music plays.
        video.length = 3;
        CutsceneEnd end = screen.AddComponent<CutsceneEnd>();
        end.vid = video;
        end.Menu = Menu("EndMenu", false, "mMenu", "Quit");
        end.EndMusic = Sound(screen, "end-music", 10);
    }
}
