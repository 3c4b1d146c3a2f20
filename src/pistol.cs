/*
 * Runs a six-round pistol: Update refreshes the reserve text, then calls Fire, Reload, AltFire and
 * Bullet in that order, and clears the ready flag 0.5 s after the weapon is enabled. Fire and
 * AltFire share the fireRate timer, which gates the single shot at 1.2 and the held rapid shot at
 * 0.5. Reload loads one round at a time from the reserve while R is held and pushes fireRate
 * negative to delay the next shot. Bullet mirrors the loaded count on a separate animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class pistol : MonoBehaviour
{
    public Animator pistolA;
    public Animator bulletA;
    public AudioSource shotS;
    public AudioSource fastShotS;
    public AudioSource reloadS;
    public AudioSource readyS;
    public AudioSource emptyS;
    /// <summary>
    /// Found by tag in Start; shots spawn at its position and are pushed along its forward axis.
    /// </summary>
    private Transform Emittor;
    public GameObject bullet;
    public float bulletSpeed;
    public float bullets;
    public float bulletsInGun;
    private bool fired = true;
    public Text ReserveB;
    private int i;
    /// <summary>
    /// Seconds since the weapon was last enabled; the ready flag drops once it passes 0.5.
    /// </summary>
    private float s;


    private float fireRate;
    private float reloadRate;

    private bool reloading;
    private bool opened;
    // Start is called before the first frame update
    void Start()
    {
        Emittor = GameObject.FindWithTag("Emittor").transform;
        bullets = 99;
        bulletsInGun = 6;

        fireRate = 0;
        reloadRate = 1;
        opened = false;
    }

    // Update is called once per frame
    void Update()
    {
        ReserveB.text = bullets.ToString("0");
        Fire();
        Reload();
        AltFire();
        Bullet();

        s = s + Time.deltaTime;
        if (s > 0.5 && !opened)
        {
            opened = true;
            pistolA.SetBool("ready", false);
        }
    }

    /// <summary>
    /// Runs on each draw, so switching back to this weapon restarts the shot delay from zero and
    /// replays the ready animation.
    /// </summary>
    void OnEnable()
    {
        fireRate = 0f;
        s = 0;
        opened = false;
        pistolA.SetBool("ready", true);
        readyS.Play();
    }
    void Fire()
    {
        // Plays on every press while empty, with no cooldown.
        if (Input.GetKeyDown(KeyCode.Mouse0) && bulletsInGun <= 0)
        {
            emptyS.Play();
        }

        // i clears the fire trigger on the next frame, then returns to 0. AltFire needs i == 0,
        // so it waits that frame.
        if (Input.GetKeyDown(KeyCode.Mouse0) && i == 0 && fireRate >= 1.2f && !Input.GetKey(KeyCode.R) && bulletsInGun > 0)
        {
            shotS.Play();
            bulletsInGun--;
            pistolA.SetTrigger("fire");
            i = 1;
            fired = true;
            fireRate = 0;



            GameObject bulletclone = Instantiate(bullet, Emittor.position, Quaternion.identity);
            bulletclone.transform.rotation = transform.rotation;
            // The force is held for one physics step, so it does not depend on the frame rate.
            // Example: bulletSpeed 10 with the 0.02 s step gives 10 × 0.02 × 1000 = 200.
            bulletclone.GetComponent<Rigidbody>().AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            Destroy(bulletclone, 5);
        } else if (i == 1)
        {
            pistolA.ResetTrigger("fire");
            i = 0;
        }

        // Fire and AltFire both add deltaTime, so fireRate grows twice per frame; the 1.2
        // threshold is reached about 0.6 s after a shot.
        if (fired == true)
        {
            fireRate += Time.deltaTime;
        }

    }

    void AltFire()
    {
        // Held, not pressed: while Mouse1 stays down a shot fires each time fireRate reaches 0.5,
        // about every 0.25 s given the double advance.
        if (Input.GetKey(KeyCode.Mouse1) && i == 0 && fireRate >= 0.5f && !Input.GetKey(KeyCode.R) && bulletsInGun > 0)
        {
            fastShotS.Play();
            bulletsInGun--;
            pistolA.SetBool("altfire", true);
            fired = true;
            fireRate = 0;



            GameObject bulletclone = Instantiate(bullet, Emittor.position, Quaternion.identity);
            bulletclone.transform.rotation = transform.rotation;
            bulletclone.GetComponent<Rigidbody>().AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            Destroy(bulletclone, 5);
        }

        // Called every frame while empty, so several StopFastFire calls queue up; each only clears
        // the altfire flag.
        if (bulletsInGun == 0)
        {
            Invoke("StopFastFire", 0.25f);
        }

        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            pistolA.SetBool("altfire", false);
        }

        if (fired == true)
        {
            fireRate += Time.deltaTime;
        }

    }

    void Bullet()
    {
        if (bulletsInGun == 6)
        {
            bulletA.SetTrigger("full");
        }

        if (bulletsInGun == 5)
        {
            bulletA.SetTrigger("five");
        }

        if (bulletsInGun == 4)
        {
            bulletA.SetTrigger("four");
        }

        if (bulletsInGun == 3)
        {
            bulletA.SetTrigger("three");
        }

        if (bulletsInGun == 2)
        {
            bulletA.SetTrigger("two");
        }

        if (bulletsInGun == 1)
        {
            bulletA.SetTrigger("one");
        }

        if (bulletsInGun == 0)
        {
            bulletA.SetTrigger("empty");
        }
    }
    void Reload()
    {
        // Holding R loads one round each time reloadRate reaches 0.5 s, so refilling from 2 to 6
        // takes about 1.5 s after the first round; holding either mouse button blocks it.
        if (Input.GetKey(KeyCode.R) && reloadRate >= 0.5f && bullets > 0 && bulletsInGun < 6 && bulletsInGun >= 0 && !Input.GetKey(KeyCode.Mouse0) && !Input.GetKey(KeyCode.Mouse1))
        {
            reloadS.Play();
            bulletsInGun++;
            bullets--;
            pistolA.SetBool("altfire", false);
            pistolA.SetBool("reload", true);
            reloading = true;
            reloadRate = 0;
            // The negative start delays the next shot: from -0.5 the single shot needs 1.7, about
            // 0.85 s at double speed.
            fireRate = -0.5f;
        }

        if (bulletsInGun == 6)
        {
            Invoke("StopReload", 0.25f);
        }

        if (Input.GetKeyUp(KeyCode.R))
        {
            pistolA.SetBool("reload", false);
        }

        if (reloading == true)
        {
            reloadRate += Time.deltaTime;
        }
    }

    void StopReload()
    {
        pistolA.SetBool("reload", false);
    }
    void StopFastFire()
    {
        pistolA.SetBool("altfire", false);
    }

}
