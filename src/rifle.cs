/*
 * Runs an eight-round rifle with a zoom held on the right mouse button. Update refreshes the
 * reserve text, then calls Fire, ZoomFire, Reload, Zoom and Bullet in that order, and clears the
 * ready flag 0.5 s after enabling. Fire takes shots while Mouse1 is up and ZoomFire while it is
 * down; both reset the shared fireRate and use i to hold off the next shot. Reload moves reserve
 * rounds into the gun one at a time, Zoom narrows the camera's field of view, and Bullet shows the
 * loaded count.
 */
using UnityEngine;
using UnityEngine.UI;

public class rifle : MonoBehaviour
{
    public Camera PlayerCam;
    public Animator rifleA;
    public Animator bulletA;
    public AudioSource shotS;
    public AudioSource readyS;
    public AudioSource reloadS;
    public AudioSource shotEmptyS;
    private Transform Emittor;
    public GameObject bullet;
    public GameObject CrossHair;
    public float bulletSpeed;
    public float bullets;
    public float bulletsInGun;
    private bool fired = true;
    public Text ReserveB;
    private float s;
    /// <summary>
    /// Zoom progress; Zoom adds five times deltaTime while Mouse1 is held and zeroes it on release.
    /// </summary>
    private float t;
    /// <summary>
    /// Set to 1 by a shot in either Fire or ZoomFire and cleared only by ZoomFire's else branch:
    /// after an unzoomed shot that happens later in the same frame, after a zoomed shot on the next
    /// frame.
    /// </summary>
    private int i;

    private float fireRate;
    private float reloadRate;

    private bool reloading;
    private bool opened;
    // Start is called before the first frame update
    void Start()
    {
        Emittor = GameObject.FindWithTag("Emittor").transform;
        bullets = 99;
        bulletsInGun = 8;

        fired = true;
        reloading = false;
        fireRate = 0;
        reloadRate = 1;
        opened = false;
    }

    // Update is called once per frame
    void Update()
    {
        ReserveB.text = bullets.ToString("0");
        Fire();
        ZoomFire();
        Reload();
        Zoom();
        Bullet();

        s = s + Time.deltaTime;
        if (s > 0.5 && !opened)
        {
            opened = true;
            rifleA.SetBool("ready", false);
        }
    }

    void OnEnable()
    {
        fireRate = 0f;
        s = 0;
        opened = false;
        rifleA.SetBool("ready", true);
        readyS.Play();
        rifleA.SetBool("reload", false);
        rifleA.SetBool("zoomfire", false);
        rifleA.SetBool("zoom", false);
    }

    /// <summary>
    /// Brings the crosshair and field of view back if the weapon is put away while zoomed.
    /// </summary>
    void OnDisable()
    {
        CrossHair.SetActive(true);
        PlayerCam.fieldOfView = 60;
    }
    void Fire()
    {
        // The empty click waits for the same 0.85 cooldown as a live shot.
        if (Input.GetKeyDown(KeyCode.Mouse0)  && fireRate >= 0.85 && bulletsInGun == 0 && !Input.GetKey(KeyCode.R))
        {
            shotEmptyS.Play();
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && i == 0 && fireRate >= 0.85 && bulletsInGun > 0 && !Input.GetKey(KeyCode.Mouse1))
        {
            shotS.Play();
            rifleA.SetBool("fire", true);
            i = 1;
            fired = true;
            fireRate = 0;
            bulletsInGun--;



            GameObject bulletclone = Instantiate(bullet, Emittor.position, Quaternion.identity);
            bulletclone.transform.rotation = transform.rotation;
            bulletclone.GetComponent<Rigidbody>().AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            Destroy(bulletclone, 5);
        }

        // Keeps the fire flag up until fireRate passes 0.2, roughly 0.1 s since Fire and ZoomFire
        // both add to it.
        if (fired == true && fireRate > 0.2f)
        {
            rifleA.SetBool("fire", false);
        }

        if (fired == true)
        {
            // ZoomFire adds deltaTime too, so 0.85 is reached about 0.43 s after a shot.
            fireRate += Time.deltaTime;
        }

    }

    void ZoomFire()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && i == 0 && fireRate >= 0.85 && bulletsInGun == 0 && Input.GetKey(KeyCode.Mouse1))
        {
            shotEmptyS.Play();
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && i == 0 && fireRate >= 0.85 && bulletsInGun > 0 && Input.GetKey(KeyCode.Mouse1))
        {
            shotS.Play();
            rifleA.SetBool("zoomfire", true);
            i = 1;
            fired = true;
            fireRate = 0;
            bulletsInGun--;



            GameObject bulletclone = Instantiate(bullet, Emittor.position, Quaternion.identity);
            bulletclone.transform.rotation = transform.rotation;
            bulletclone.GetComponent<Rigidbody>().AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            Destroy(bulletclone, 5);
        }
        else if (i == 1)
        {
            rifleA.SetBool("zoomfire", false);
            i = 0;
        }

        if (fired == true)
        {
            fireRate += Time.deltaTime;
        }

    }
    void Reload()
    {
        // Each round loaded zeroes fireRate, so a shot right after reloading waits the full
        // cooldown of about 0.43 s.
        if (Input.GetKey(KeyCode.R) && reloadRate >= 0.5f && bullets > 0 && bulletsInGun < 8 && bulletsInGun >= 0 && !Input.GetKey(KeyCode.Mouse0) && !Input.GetKey(KeyCode.Mouse1))
        {
            reloadS.Play();
            rifleA.SetBool("reload", true);
            reloading = true;
            reloadRate = 0;
            fireRate = 0;
            bulletsInGun++;
            bullets--;
        }

        // Checked every frame, so a full magazine queues a StopReload call each frame.
        if (bulletsInGun == 8)
        {
            Invoke("StopReload", 0.25f);
        }

        if (Input.GetKeyUp(KeyCode.R))
        {
            rifleA.SetBool("reload", false);
        }

        if (reloading == true)
        {
            reloadRate += Time.deltaTime;
        }
    }

    void StopReload()
    {
        rifleA.SetBool("reload", false);
    }
    void Zoom()
    {
        if (Input.GetKey(KeyCode.Mouse1))
        {
            CrossHair.SetActive(false);
            // Multiplying by 5 reaches full zoom in 0.2 s; e.g. t of 0.5 gives a field of view of
            // 40, and Lerp clamps any t above 1 to 20.
            t += Time.deltaTime * 5;
            rifleA.SetBool("zoom", true);
            PlayerCam.fieldOfView = Mathf.Lerp(60, 20, t);
        } else
        {
            CrossHair.SetActive(true);
            // Releasing Mouse1 snaps the view back at once rather than easing out.
            PlayerCam.fieldOfView = 60;
            rifleA.SetBool("zoom", false);
            t = 0;
        }
    }

    /// <summary>
    /// One trigger per possible count, named by the count; only the one matching bulletsInGun fires
    /// each frame.
    /// </summary>
    void Bullet()
    {
        if (bulletsInGun == 8)
        {
            bulletA.SetTrigger("8");
            
        }

        if (bulletsInGun == 7)
        {
            bulletA.SetTrigger("7");
        }

        if (bulletsInGun == 6)
        {
            bulletA.SetTrigger("6");
        }

        if (bulletsInGun == 5)
        {
            bulletA.SetTrigger("5");
        }

        if (bulletsInGun == 4)
        {
            bulletA.SetTrigger("4");
        }

        if (bulletsInGun == 3)
        {
            bulletA.SetTrigger("3");
        }

        if (bulletsInGun == 2)
        {
            bulletA.SetTrigger("2");
        }

        if (bulletsInGun == 1)
        {
            bulletA.SetTrigger("1");
        }

        if (bulletsInGun == 0)
        {
            bulletA.SetTrigger("0");
        }
    }
}
