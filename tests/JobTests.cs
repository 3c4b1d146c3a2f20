/*
 * Plays the example game through Host.Start and Host.Do as the console host would, one 0.02 s
 * frame per step, and checks weapons, enemies, health, menus, scenes and sounds. Host.Do clears
 * AudioSource.played on every call, so Start and Do copy each step's sounds into heard. Until
 * repeats one line until a condition holds. xUnit builds a fresh JobTests for each test, so heard
 * starts empty, but engine statics carry over and Start resets only two of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Player health, weapon damage, time, input and the scene are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game played in the example's scenes, with keys and clicks fed through the example.
/// </summary>
public class JobTests
{
    // The sounds played since the scene was started.
    readonly List<string> heard = new List<string>();

    /// <summary>
    /// The quit flag is cleared because a test that clicked Quit leaves it set, and while it is set
    /// Host.Do runs no frames. Sounds played while the scene builds, such as pistol-ready, count as
    /// heard.
    /// </summary>
    void Start(string scene)
    {
        Application.quitRequested = false;
        AudioSource.played.Clear();
        Host.Start(scene);
        heard.AddRange(AudioSource.played);
    }

    string Do(string line)
    {
        string status = Host.Do(line);
        heard.AddRange(AudioSource.played);
        return status;
    }

    /// <summary>
    /// The condition is checked before each step and once after the last, so the result is true as
    /// soon as it holds, or false after frames steps. The defaults give 1000 steps with nothing
    /// held, which is 20 s of game time.
    /// </summary>
    bool Until(Func<bool> done, string keys = "", int frames = 1000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Do(keys);
        }
        return done();
    }

    int Heard(string sound) => heard.Count(s => s == sound);

    /// <summary>
    /// Every object is searched, shown or not, so a hidden object and a missing one both give
    /// false.
    /// </summary>
    static bool Shown(string name) => Engine.objects.Exists(o => o.name == name && o.activeInHierarchy);

    static string Scene => SceneManager.GetActiveScene().name;

    // Speed 100 pushes for one 0.02 s physics step, so a bullet leaves at 40 a second at any frame rate.
    static void FireAtAHundredFramesASecond() => Engine.Step(0.01f, new[] { KeyCode.Mouse0 });

    /// <summary>
    /// The 40 frames (0.8 s) let the gun become ready before the single shot. Waiting until no
    /// Bullet-tagged object remains lets that shot land before the next call.
    /// </summary>
    void ShootAndLand(string wait = "*40")
    {
        Do(wait);
        Do("Mouse0");
        Assert.True(Until(() => !Engine.objects.Exists(o => o.tag == "Bullet")));
    }

    [Fact]
    public void NumberKeysShowOneWeaponWithItsHudAndSetTheDamage()
    {
        Start("lvl1");
        Do("");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        foreach (var (key, gun, damage) in new[] { ("Alpha2", "Rifle", 50f), ("Alpha3", "Shotgun", 75f), ("Alpha1", "Pistol", 25f) })
        {
            Do(key);
            Assert.Equal(new[] { gun }, new[] { "Pistol", "Rifle", "Shotgun" }.Where(Shown));
            Assert.Equal(new[] { gun + "BulletsHUD" }, new[] { "PistolBulletsHUD", "RifleBulletsHUD", "ShotgunBulletsHUD" }.Where(Shown));
            Assert.Equal(damage, weaponhandler.weaponDamage);
        }
    }

    [Fact]
    public void PistolFiresFromTheEmittorAndReloadsARoundEveryHalfSecond()
    {
        Start("lvl1");
        pistol gun = Host.Find<pistol>();
        Assert.Contains("pistol-ready", heard);
        Do("*40");
        // Engine.Step is called directly with 0.01 s, so the bullet's 40 a second is checked at a
        // frame rate other than Host's.
        FireAtAHundredFramesASecond();
        GameObject shot = GameObject.Find("Bullet(Clone)");
        Assert.Equal(new Vector3(0, 1, 1.5f), shot.transform.position);
        Assert.Equal(40, shot.GetComponent<Rigidbody>().velocity.z, 3);
        Do("*40");
        Do("Mouse0");
        Assert.Equal(4, gun.bulletsInGun);
        Assert.Equal("four", gun.bulletA.trigger);
        // One frame of R loads one round from the 99 in reserve. The next 20 frames (0.4 s) fall
        // short of the half second, and the R*10 after them brings the second round. Two rounds
        // loaded leave 97 in reserve and two reload sounds.
        Do("R");
        Assert.Equal(5, gun.bulletsInGun);
        Do("R*20");
        Assert.Equal(5, gun.bulletsInGun);
        Do("R*10");
        Do("R*40");
        Assert.Equal(6, gun.bulletsInGun);
        Assert.Equal("97", gun.ReserveB.text);
        Assert.Equal(2, Heard("pistol-reload"));
    }

    [Fact]
    public void RifleZoomsWhileMouse1IsHeldAndFiresTheZoomedShot()
    {
        Start("lvl1");
        Do("Alpha2");
        rifle gun = Host.Find<rifle>();
        Camera cam = Host.Find<Camera>();
        Do("*30");
        Do("Mouse0");
        Assert.Equal(7, gun.bulletsInGun);
        Do("R");
        Assert.Equal(8, gun.bulletsInGun);
        // Mouse1 held zooms to 20 and hides the crosshair. A shot fired while zoomed sets
        // zoomfire, and one frame without Mouse1 restores 60.
        Do("Mouse1*25");
        Assert.Equal("98", gun.ReserveB.text);
        Assert.Equal(20, cam.fieldOfView);
        Assert.False(Shown("CrossHair"));
        Do("Mouse1 Mouse0");
        Assert.Equal(7, gun.bulletsInGun);
        Assert.True(gun.rifleA.GetBool("zoomfire"));
        Do("");
        Assert.Equal(60, cam.fieldOfView);
        Assert.True(Shown("CrossHair"));
        Do("Mouse1*5");
        // Switching to the pistol with Mouse1 still held leaves the view unzoomed and the
        // crosshair shown.
        Do("Alpha1 Mouse1");
        Assert.True(Shown("CrossHair"));
        Assert.Equal(60, cam.fieldOfView);
    }

    [Fact]
    public void ShotgunFiresItsOneShellThenLoadsOne()
    {
        Start("lvl1");
        Do("Alpha3");
        shotgun gun = Host.Find<shotgun>();
        Do("*45");
        FireAtAHundredFramesASecond();
        Assert.Equal(0, gun.bulletsInGun);
        Assert.Equal(40, GameObject.Find("Bullet(Clone)").GetComponent<Rigidbody>().velocity.z, 3);
        Do("R*30");
        Assert.Equal(1, gun.bulletsInGun);
        Assert.Equal("98", gun.ReserveB.text);
        // The gun starts with one shell and 99 in reserve, and the first shot and reload leave 98.
        // Another 98 cycles empty the reserve, and the 99th fires the last shell with nothing left
        // to load, so both counts end at 0.
        for (int shell = 0; shell < 99; shell++)
        {
            Do("*45");
            Do("Mouse0");
            Do("R*30");
        }
        Assert.Equal(0, gun.bulletsInGun);
        Assert.Equal("0", gun.ReserveB.text);
    }

    [Fact]
    public void BulletOnTheStaticWallLeavesHolesAndAHitEffectThatIsCleanedUp()
    {
        Start("lvl1");
        // 15 frames × 0.02 s × 6 units moves the player 1.8 units to -x. The rifle shot then
        // passes beside the enemy at x 0 and reaches the wall.
        Do("A*15");
        Do("Alpha2");
        Do("*30");
        Do("Mouse0");
        Assert.True(Until(() => GameObject.Find("BulletHitEffect") != null));
        GameObject shot = GameObject.Find("RifleBullet(Clone)");
        List<GameObject> holes = Engine.objects.FindAll(o => o.name == "BulletHole(Clone)");
        Assert.Equal(2, holes.Count);
        Assert.Contains(holes, h => h.transform.parent == shot.transform);
        Assert.InRange(holes.Single(h => h.transform.parent == null).transform.position.z, 64.5f, 65.5f);
        // The bullet is gone six frames later, while the hit effect lasts between 46 and 56
        // frames.
        Do("*6");
        Assert.Null(GameObject.Find("RifleBullet(Clone)"));
        Do("*40");
        Assert.NotNull(GameObject.Find("BulletHitEffect"));
        Do("*10");
        Assert.Null(GameObject.Find("BulletHitEffect"));
    }

    [Fact]
    public void EnemyWandersThenDiesOnceOnTheFourthPistolHitAndStopsShooting()
    {
        Start("lvl1");
        BadGuy1 enemy = Host.Find<BadGuy1>();
        for (int hit = 1; hit <= 3; hit++)
        {
            // Three pistol hits at 25 each leave the enemy alive. By then it has wandered off z 40
            // but stayed at x 0.
            ShootAndLand();
        }
        Assert.False(enemy.dead);
        Assert.NotEqual(40, enemy.transform.position.z);
        Assert.Equal(0, enemy.transform.position.x);
        ShootAndLand();
        Assert.True(enemy.dead);
        Assert.Equal("die", enemy.BadGuyA.trigger);
        Assert.Equal(new Vector3(0.35f, 0.1f, 0.1f), enemy.gameObject.GetComponent<BoxCollider>().size);
        // 250 frames of W carry the player 30 units forward, near the dead enemy. It never shoots,
        // its death sound plays once and health stays 100.
        Do("W*250");
        Do("*200");
        Assert.Equal(1, Heard("enemy-death"));
        Assert.Equal(0, Heard("enemy-shot"));
        Assert.Equal(100, HealthHandler.playerHealth);
    }

    [Fact]
    public void EnemyInRangeStandsAndShootsTheHealthDownByTensToTheDeathMenu()
    {
        Start("lvl1");
        // The engine keeps no order between scripts, so Pause may update after HealthHandler.
        GameObject pause = Host.Find<Pause>().gameObject;
        Engine.objects.Remove(pause);
        Engine.objects.Add(pause);
        var seen = new HashSet<float>();
        Vector3 standing = default;
        // 250 frames of W bring the player about 30 units forward, into range. After that the
        // player stands still and each enemy hit takes 10, so seen fills with 100 down to 0 in
        // tens. The enemy's position taken at frame 250 never changes.
        for (int i = 0; i < 3000 && HealthHandler.playerHealth > 0; i++)
        {
            Do(i < 250 ? "W" : "");
            seen.Add(HealthHandler.playerHealth);
            standing = i == 250 ? Host.Find<BadGuy1>().transform.position : standing;
        }
        Assert.Equal(new float[] { 100, 90, 80, 70, 60, 50, 40, 30, 20, 10, 0 }, seen.OrderByDescending(h => h));
        Assert.Equal(standing, Host.Find<BadGuy1>().transform.position);
        Do("");
        Assert.Equal(10, Heard("hit"));
        Assert.Equal("0", Host.Find<HealthHandler>().hearts.trigger);
        Assert.True(Shown("DeathMenu"));
        Assert.False(Shown("Weapons"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Do("click Restart");
        Assert.Equal(100, HealthHandler.playerHealth);
    }

    [Fact]
    public void HeartsShowTheBandsAndHealthStaysWithinZeroAndAHundred()
    {
        Start("lvl1");
        Do("");
        Animator hearts = Host.Find<HealthHandler>().hearts;
        // Exact values 91, 81 and 1 match no band, so the hearts keep their last state.
        foreach (var (health, shown) in new[] { (95f, "100"), (85f, "90"), (91f, "90"), (81f, "90"), (50f, "60"), (1f, "60"), (5f, "10"), (-5f, "0"), (150f, "100") })
        {
            // Health falls six times (95, 85, 81, 50, 1, -5) and rises three times (91, 5, 150),
            // matching the six hit and three heal sounds. -5 shows as 0 and 150 ends as 100.
            HealthHandler.playerHealth = health;
            Do("");
            Assert.Equal(shown, hearts.trigger);
        }
        Assert.Equal(100, HealthHandler.playerHealth);
        Assert.Equal(6, Heard("hit"));
        Assert.Equal(3, Heard("heal"));
    }

    [Fact]
    public void HealthPickupIsRefusedAtAHundredAndAddsTenBelow()
    {
        Start("lvl1");
        // 40 frames of S move 4.8 units back onto the pickup at z -4, and at full health it is
        // left in place. With health set to 80 after returning, walking back takes it and adds 10.
        Do("S*40");
        Assert.NotNull(Host.Find<healthPickup>());
        Assert.Equal(100, HealthHandler.playerHealth);
        Do("W*40");
        HealthHandler.playerHealth = 80;
        Assert.True(Until(() => Host.Find<healthPickup>() == null, "S", 100));
        Assert.Equal(90, HealthHandler.playerHealth);
        Assert.Contains("heal", heard);
    }

    [Fact]
    public void ChickenSquawksWhenBumpedDiesOnTheFirstBulletAndGoesThreeSecondsLater()
    {
        Start("lvl1");
        chicken bird = Host.Find<chicken>();
        // 34 frames of A move 4.08 units to -x, in line with the chicken at x -4, before W walks
        // into it. Then 30 frames of S back off 3.6 units so the shot travels to it.
        Do("A*34");
        Assert.True(Until(() => heard.Contains("chicken-squawk"), "W", 200));
        Assert.False(bird.dead);
        Do("S*30");
        Do("Mouse0");
        Assert.True(Until(() => bird.dead));
        Assert.Equal("die", bird.ChickenA.trigger);
        Assert.Equal(1, Heard("chicken-death"));
        // After the kill, the body is still there after 140 frames (2.8 s) and gone 15 frames
        // later (3.1 s).
        Do("*140");
        Assert.NotNull(Host.Find<chicken>());
        Do("*15");
        Assert.Null(Host.Find<chicken>());
    }

    [Fact]
    public void HorseSoundIsNotRestartedWhilePlayingAndTheHorseNeverDies()
    {
        Start("lvl1");
        Do("D*34");
        Assert.True(Until(() => heard.Contains("horse-bump"), "W", 200));
        // Backing off and walking in again takes 20 frames (0.4 s), inside the one-second bump
        // clip, so only one bump sound is heard.
        Do("S*10");
        Do("W*10");
        Assert.Equal(1, Heard("horse-bump"));
        // The two shots leave 31 frames (0.62 s) apart, inside the one-second hit clip, so one hit
        // sound is heard and the horse stays.
        Do("S*30");
        Do("Mouse0");
        Do("*30");
        Do("Mouse0");
        Assert.True(Until(() => !Engine.objects.Exists(o => o.tag == "Bullet")));
        Assert.Equal(1, Heard("horse-hit"));
        Assert.NotNull(Host.Find<horse>());
    }

    [Fact]
    public void EscapeOpensThePauseMenuAndALaterEscapeClosesIt()
    {
        Start("lvl1");
        // Escape held for three frames opens the menu only once. The empty frame releases the key
        // so the next Escape is a new press, which closes the menu.
        Do("Escape*3");
        Assert.True(Shown("PauseMenu"));
        Assert.False(Shown("Weapons"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Do("");
        Do("Escape");
        Do("");
        Assert.False(Shown("PauseMenu"));
        Assert.True(Shown("Weapons"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TauntPlaysOnTheFirstEntryOnly()
    {
        Start("lvl1");
        // 120 frames of W (14.4 units) cross the zone at z 10. Backing 7.2 units and walking in
        // again re-enters it without a second taunt.
        Do("W*120");
        Do("S*60");
        Do("W*60");
        Assert.Equal(1, Heard("taunt"));
    }

    [Fact]
    public void WalkingIntoTheFarTriggerLoadsTheCutscene()
    {
        Start("lvl1");
        // 600 frames of W cover 72 units, which passes the trigger at z 55.
        Assert.True(Until(() => Scene == "cutscene", "W", 600));
    }

    [Fact]
    public void VideoEndShowsTheMenuPlaysTheMusicAndFreesTheCursor()
    {
        Start("cutscene");
        // The cursor is locked first so the test can see the video's end free it. 140 frames are
        // 2.8 s of a 3 s video, and the 20 after them pass its end.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Do("*140");
        Assert.False(Shown("EndMenu"));
        Do("*20");
        Assert.True(Shown("EndMenu"));
        Assert.Equal(1, Heard("end-music"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesRestartAgainAndQuitEnds()
    {
        Start("MainMenu");
        // The main menu has no Restart button, so the line is refused and no frame runs.
        Assert.StartsWith("no menu shown has a button", Do("click Restart"));
        Assert.Equal("MainMenu", Scene);
        Do("click Play");
        Assert.Equal("lvl1", Scene);
        // Escape shows the pause menu, whose mMenu button can then be clicked.
        Do("Escape");
        Do("click mMenu");
        Assert.Equal("MainMenu", Scene);
        Do("click Level2");
        Assert.Equal("lvl2", Scene);
        Do("*40");
        Do("Mouse0");
        HealthHandler.playerHealth = 50;
        Do("Escape");
        // Restarting lvl2 after a shot and with health at 50 rebuilds it with health 100 and a
        // full pistol of six.
        Do("click Restart");
        Assert.Equal("lvl2", Scene);
        Assert.Equal(100, HealthHandler.playerHealth);
        Assert.Equal(6, Host.Find<pistol>().bulletsInGun);
        Do("Escape");
        Do("click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FireCooldownsHoldShotsBackAndAnEmptyPistolClicks()
    {
        Start("lvl1");
        pistol gun = Host.Find<pistol>();
        // The shot in the very first frame, and one five frames after another shot, are both held
        // back; the pistol fires only after the 30-frame wait.
        Do("Mouse0");
        Do("*5");
        Assert.Equal(6, gun.bulletsInGun);
        Do("*30");
        Do("Mouse0");
        Do("*5");
        Do("Mouse0");
        Assert.Equal(5, gun.bulletsInGun);
        // 30 frames of Mouse1 fire two fast shots (5 to 3), and 40 more empty the gun. Mouse0 on
        // the empty gun gives one empty click in all.
        Do("Mouse1*30");
        Assert.Equal(3, gun.bulletsInGun);
        Do("Mouse1*40");
        Do("Mouse0");
        Assert.Equal(0, gun.bulletsInGun);
        Assert.Equal(1, Heard("pistol-empty"));
        Do("Alpha2");
        rifle other = Host.Find<rifle>();
        // The rifle also holds back a second shot five frames after the first.
        Do("*30");
        Do("Mouse0");
        Do("*5");
        Do("Mouse0");
        Assert.Equal(7, other.bulletsInGun);
    }

    [Fact]
    public void ReloadsStopAtAFullGun()
    {
        Start("lvl1");
        foreach (string key in new[] { "Alpha1", "Alpha2", "Alpha3" })
        {
            // 60 frames of R on each gun, all full from the start, change neither the 6, 8 and 1
            // rounds in the guns nor the 99 in each reserve.
            Do(key);
            Do("R*60");
        }
        Assert.Equal(new[] { 6f, 8f, 1f }, new[] { Host.Find<pistol>().bulletsInGun, Host.Find<rifle>().bulletsInGun, Host.Find<shotgun>().bulletsInGun });
        Assert.Equal(new[] { 99f, 99f, 99f }, new[] { Host.Find<pistol>().bullets, Host.Find<rifle>().bullets, Host.Find<shotgun>().bullets });
    }

    [Fact]
    public void EnemyTakesTheDamageOfTheWeaponDrawn()
    {
        Start("lvl1");
        Do("Alpha2");
        BadGuy1 enemy = Host.Find<BadGuy1>();
        // Two rifle hits kill where the pistol needs four, matching 50 damage against 25.
        ShootAndLand();
        Assert.False(enemy.dead);
        ShootAndLand();
        Assert.True(enemy.dead);
    }

    [Fact]
    public void TheStartReportsWordsThatAreNoKeys()
    {
        Start("lvl1");
        // "3" is no KeyCode name (Alpha3 is), and "x" after "*" is no number, so each line is
        // refused whole before any frame.
        Assert.Equal("not a key: 3", Do("3"));
        Assert.Equal("not a count of frames: W*x", Do("W*x"));
    }
}
