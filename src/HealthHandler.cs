/*
 * Holds the player's health in a static field that other scripts change directly, and reacts each
 * frame: it clamps the value to 0–100, sets the hearts animator trigger for its band, plays a hit
 * or gain sound on change, and at zero freezes time and opens the death menu.
 */
using UnityEngine;

public class HealthHandler : MonoBehaviour
{
    public Animator hearts;
    /// <summary>
    /// Static, so enemies and pickups change it without a reference.
    /// </summary>
    public static float playerHealth;

    private float currentHealth;
    public AudioSource hitSound;
    public AudioSource healthGain;
    public GameObject deathmenu;
    public GameObject Weapons;

    // Start is called before the first frame update
    void Start()
    {
        playerHealth = 100;

        currentHealth = playerHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerHealth > 100)
        {
            playerHealth = 100;
        }

        if (playerHealth < 0)
        {
            playerHealth = 0;
        }

        // Each band picks one trigger; e.g. health 75 lies between 71 and 81 and sets "80".
        if (playerHealth > 91)
        {
            hearts.SetTrigger("100");
        }
        if (playerHealth < 91 && playerHealth > 81)
        {
            hearts.SetTrigger("90");
        }
        if (playerHealth < 81 && playerHealth > 71)
        {
            hearts.SetTrigger("80");
        }
        if (playerHealth < 71 && playerHealth > 61)
        {
            hearts.SetTrigger("70");
        }
        if (playerHealth < 61 && playerHealth > 41)
        {
            hearts.SetTrigger("60");
        }
        if (playerHealth < 41 && playerHealth > 31)
        {
            hearts.SetTrigger("40");
        }
        if (playerHealth < 31 && playerHealth > 21)
        {
            hearts.SetTrigger("30");
        }
        if (playerHealth < 21 && playerHealth > 11)
        {
            hearts.SetTrigger("20");
        }
        if (playerHealth < 11 && playerHealth > 1)
        {
            hearts.SetTrigger("10");
        }

        if (playerHealth == 0)
        {
            hearts.SetTrigger("0");
        }

        // Comparing with the last seen value catches changes made by any script: 100 dropping to
        // 90 plays the hit sound once, then currentHealth becomes 90.
        if (currentHealth > playerHealth)
        {
            hitSound.Play();
            currentHealth = playerHealth;
        }
        if (currentHealth < playerHealth)
        {
            healthGain.Play();
            currentHealth = playerHealth;
        }

        if (playerHealth <= 0)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            // A time scale of 0 stops time-scaled movement; Pause only restores 1 while health is
            // above 0.
            Time.timeScale = 0;
            deathmenu.SetActive(true);
            Weapons.SetActive(false);
        }

    }
}
