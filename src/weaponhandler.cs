/*
 * Switches among three weapon objects and their ammo HUD panels on number keys 1 to 3, and
 * publishes the active weapon's damage through a static field. Start locks and hides the cursor
 * once; each Update handles key presses first, then sets the damage from whichever weapon is now
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
public class weaponhandler : MonoBehaviour

{
    public GameObject Pistol;
    public GameObject Rifle;
    public GameObject Shotgun;
    public GameObject PistolBulletsHUD;
    public GameObject RifleBulletsHUD;
    public GameObject ShotgunBulletsHUD;
    /// <summary>
    /// Static, so one value is shared by all instances; it keeps its last value, 0 at first, while
    /// no weapon is active.
    /// </summary>
    public static float weaponDamage;
    // Start is called before the first frame update
    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    // Update
    private void Update()
    {
        // Each key block turns on one weapon and its HUD and turns off the other two pairs; if two
        // keys are pressed in one frame, the later block wins.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            Pistol.SetActive(true);
            Rifle.SetActive(false);
            Shotgun.SetActive(false);
            PistolBulletsHUD.SetActive(true);
            RifleBulletsHUD.SetActive(false);
            ShotgunBulletsHUD.SetActive(false);
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            Pistol.SetActive(false);
            Rifle.SetActive(true);
            Shotgun.SetActive(false);
            PistolBulletsHUD.SetActive(false);
            RifleBulletsHUD.SetActive(true);
            ShotgunBulletsHUD.SetActive(false);
        }
        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            Pistol.SetActive(false);
            Rifle.SetActive(false);
            Shotgun.SetActive(true);
            PistolBulletsHUD.SetActive(false);
            RifleBulletsHUD.SetActive(false);
            ShotgunBulletsHUD.SetActive(true);
        }
        // These checks run in order, so if several weapons are active the last wins, e.g. Pistol
        // and Shotgun both active gives 75; activeInHierarchy is also false when a parent object
        // is inactive.
        if (Pistol.activeInHierarchy)
        {
            weaponDamage = 25.0f;
        }
        if (Rifle.activeInHierarchy)
        {
            weaponDamage = 50.0f;
        }
        if (Shotgun.activeInHierarchy)
        {
            weaponDamage = 75.0f;
        }
    }

}
