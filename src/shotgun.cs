/*
 * Runs a single-shell shotgun: Update refreshes the reserve text, then calls Fire, Reload and
 * Bullet, and clears the ready flag 0.5 s after enabling. Fire shoots only with exactly one shell
 * loaded and fireRate at 0.85 or more, a timer only Fire advances. Reload moves one shell from the
 * reserve when the gun is empty, and Bullet shows full or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class shotgun : MonoBehaviour
{
    public Animator shotgunA;
    public Animator bulletA;
    public AudioSource shotS;
    public AudioSource reloadS;
    public AudioSource readyS;
    public AudioSource shotEmptyS;
    private Transform Emittor;
    public GameObject bullet;
    public float bulletSpeed;
    public float bullets;
    public float bulletsInGun;
    private bool fired = true;
    public Text ReserveB;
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
        // Starts loaded, so the first shot needs no reload.
        bulletsInGun = 1;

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
        Reload();
        Bullet();

        s = s + Time.deltaTime;
        if (s > 0.5 && !opened)
        {
            opened = true;
            shotgunA.SetBool("ready", false);
        }
    }

    void OnEnable()
    {
        // Each draw zeroes fireRate, so the first shot after switching in waits 0.85 s.
        fireRate = 0f;
        s = 0;
        opened = false;
        shotgunA.SetBool("ready", true);
        readyS.Play();
    }
    void Fire()
    {
        // Both the click and the live shot need R released and the 0.85 s cooldown.
        if (Input.GetKeyDown(KeyCode.Mouse0) && fireRate >= 0.85 && bulletsInGun == 0 && !Input.GetKey(KeyCode.R))
        {
            shotEmptyS.Play();
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && fireRate >= 0.85 && bulletsInGun == 1 && !Input.GetKey(KeyCode.R))
        {
            shotS.Play();
            shotgunA.SetBool("fire", true);
            fired = true;
            fireRate = 0;
            bulletsInGun--;



            GameObject bulletclone = Instantiate(bullet, Emittor.position, Quaternion.identity);
            bulletclone.transform.rotation = transform.rotation;
            bulletclone.GetComponent<Rigidbody>().AddForce(Emittor.transform.forward * bulletSpeed * Time.fixedDeltaTime * 1000);
            Destroy(bulletclone, 5);
        }

        // fired is never cleared, so this lowers the fire flag once 0.2 s have passed since the
        // shot.
        if (fired == true && fireRate > 0.2f)
        {
            shotgunA.SetBool("fire", false);
        }

        if (fired == true)
        {
            fireRate += Time.deltaTime;
        }

    }

    void Bullet()
    {
        if (bulletsInGun == 1)
        {
            bulletA.SetTrigger("full");
        }

        if (bulletsInGun == 0)
        {
            bulletA.SetTrigger("empty");
        }
    }
    void Reload()
    {
        // Reload starts only when empty, with a shell in reserve, and at least 0.5 s after the last
        // shot. It resets fireRate, so the next shot waits 0.85 s.
        if (Input.GetKey(KeyCode.R) && reloadRate >= 0.5f && bullets > 0 && !Input.GetKey(KeyCode.Mouse0) && bulletsInGun == 0 && fireRate >= 0.5f)
        {
            // bulletsInGun goes from 0 to 1 here, so each reload loads exactly one shell and Fire
            // becomes possible once the cooldown passes.
            bulletsInGun++;
            reloadS.Play();
            shotgunA.SetBool("reload", true);
            reloading = true;
            reloadRate = 0;
            fireRate = 0;
            bullets--;
        }
        else
        {
            // Clearing the flag on every frame without a reload leaves reload true only for the
            // single frame a shell is loaded.
            shotgunA.SetBool("reload", false);
        }


        if (Input.GetKeyUp(KeyCode.R))
        {
            shotgunA.SetBool("reload", false);
        }

        if (reloading == true)
        {
            reloadRate += Time.deltaTime;
        }
    }

}
