/*
 * Handles the player's gun. Holding Fire1 spawns a bullet at spawnAtPos with an impulse along its
 * up axis, limited by timeBetweenShot, an empty magazine, reloading and pause. Releasing the
 * reloading button refills the magazine from spare munition once the reload sound ends.
 * SwitchWeapon loads another weapon's settings, and every change refreshes the munition / magazine
 * label.
 */
using UnityEngine;
using TMPro;

public class CreateShot : MonoBehaviour
{
    public GameObject shot;
    public GameObject holder;
    public TextMeshProUGUI munitionText;

    public float timeBetweenShot;
    public float bulletForce;
    public float magazineSize;
    public float magazine;
    public float munition;
    public float reloadTime;

    public bool alreadyShot,shootON,reloading,paused;


    public Transform spawnAtPos;

    public AudioSource shootGunSound;
    public AudioSource reloadGunSound;
    private void Start()
    {
        UpdateUI();
    }

    private void Update()
    {
        if (Input.GetButtonUp("reloading") && !reloading && munition > 0 && !paused && magazine!=magazineSize)
        {
            reloading = true;
            reloadGunSound.Play();
            // The delay is the reload clip's length, not reloadTime.
            Invoke("Reload", reloadGunSound.clip.length);
            UpdateUI();
        }

        if (Input.GetButton("Fire1") && !alreadyShot && shootON && magazine>0 && !reloading && !paused)
        {
            Shoot();
            alreadyShot = true;
            Invoke("ResetShot", timeBetweenShot);

        }
    }
    private void Shoot()
    {
        shootGunSound.Play();

        // The bullet's rotation copies the holder, but the force follows spawnAtPos.up.
        Instantiate(shot, spawnAtPos.position, holder.transform.rotation).GetComponent<Rigidbody2D>().AddForce(spawnAtPos.up * bulletForce, ForceMode2D.Impulse);
        magazine--;
        UpdateUI();
    }
    private void ResetShot()
    {
        alreadyShot = false;
    }
    public void SwitchWeapon(bool shoot, float maxMag, float Mag, float rTime)
    {
        shootON = shoot;
        magazineSize = maxMag;
        magazine = Mag;
        reloadTime = rTime;
        UpdateUI();
    }

    public void Reload()
    {
        // Only what the magazine lacks is taken. Size 10, magazine 3 and munition 20 leave
        // munition 13 and magazine 10; with munition 4 the magazine becomes 7 and munition 0.
        if (munition >= magazineSize - magazine)
        {
            munition -= magazineSize - magazine;
            magazine = magazineSize;
        }
        else
        {
            magazine += munition;
            munition =0;
        }
        reloading = false;

        UpdateUI();
    }
    public void UpdateUI()
    {
        string magazineState;
        if(reloading)
        {
           magazineState = "reloading";
        } 
        else
        {
           magazineState = magazine.ToString();
        }

        munitionText.text = munition.ToString() + " / " + magazineState;
    }
}
