/*
 * Holds player health, money and kills along with three mode flags (melee, weaponSelected,
 * playingWithMouse), and pushes those flags out to the shooting, melee, cursor, movement and
 * weapon-holder components. Start restores the flags from PlayerPrefs, sets up the health bar, and
 * calls ChangeAttackMethod before weaponHolderScript.SetWeaponAtBegin, so the holder reads the
 * restored melee flag. Every frame it copies paused into Movement and CreateShot, and the
 * ChangeWeapon button switches between melee and ranged. TakeDamage lowers health and calls Die at
 * zero or below. Die shows the death screen and sets Time.timeScale to 0.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalScore : MonoBehaviour
{
    public CreateShot createShot;
    public DamageRadius damageRadius;
    public WeaponHolderScript weaponHolderScript;
    public Movement movement;
    public MeleeScript meleeScript;

    public float playerhealth;
    public float money;
    public int kills;

    public bool melee; // is selected weapon a melee weapon
    public bool weaponSelected; // is a weapon selected at all
    public bool playingWithMouse;
    public bool paused;

    public GameObject healthBar;
    public healthBarScript healthBarScript;

    public GameObject deathScreen;
    String currentSceneName;
    [SerializeField] private AudioSource damageTakenSound;
    [SerializeField] private AudioSource deathSound;
    [SerializeField] private AudioSource lowHpSound;

    void Start()
    {
        // Health is reset to 100 on every scene start and is never read from PlayerPrefs, so the
        // bar's maximum below is always 100.
        playerhealth = 100;
        
        // The flags are restored only when all three keys exist. Otherwise they keep their
        // inspector values. Save stores them as 0 or 1, and Convert.ToBoolean turns any nonzero
        // int into true.
        if (PlayerPrefs.HasKey("Melee") && PlayerPrefs.HasKey("WeaponSelected") && PlayerPrefs.HasKey("PlayingWithMouse"))
        {
            melee = Convert.ToBoolean(PlayerPrefs.GetInt("Melee"));
            weaponSelected = Convert.ToBoolean(PlayerPrefs.GetInt("WeaponSelected"));
            playingWithMouse = Convert.ToBoolean(PlayerPrefs.GetInt("PlayingWithMouse"));
        }
        healthBar.GetComponent<healthBarScript>();
        healthBarScript.SetMaxHealth(playerhealth);
        healthBarScript.SetHealth(playerhealth);
        // ChangeAttackMethod must run before SetWeaponAtBegin, because SetWeaponAtBegin calls
        // IsMelee to choose which weapon array to activate.
        ChangeAttackMethod(weaponSelected, melee);
        weaponHolderScript.SetWeaponAtBegin();
    }

    void Update()
    {
        // PauseMenu and PauseGame only set paused here. Copying it each frame is what actually
        // stops and restarts movement and shooting.
        if (paused == true)
        {
            movement.paused = true;
            createShot.paused = true;
        }
        else
        {
            movement.paused = false;
            createShot.paused = false;
        }

        // Fires once when the button is released. ChangeAttackMethod always gets true here, so
        // switching also marks a weapon as selected. ChangeWeapon then shows the weapon that
        // matches the new melee value.
        if (Input.GetButtonUp("ChangeWeapon"))
        {
            if (melee == true)
            {
                melee = false;
                ChangeAttackMethod(true, melee);
                weaponHolderScript.ChangeWeapon();
            }
            else
            {
                melee = true;
                ChangeAttackMethod(true, melee);
                weaponHolderScript.ChangeWeapon();
            }
        }

    }

    void FixedUpdate(){

      // The test is strict, so at exactly 25 health the sound stays off. It toggles the
      // AudioSource component rather than calling Play.
      if (playerhealth < 25)
      {
        // wenn hp kleiner 25 dann wird health insane sound gestartet
        lowHpSound.enabled = true;
      }
      else
      {
        lowHpSound.enabled = false;
      }

    }





    public bool IsPaused()
    {
        if (paused == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool IsMelee()
    {
        if (melee == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Returns the inverse of playingWithMouse: true means controller input is active.
    /// </summary>
    public bool OnController()
    {
        if (playingWithMouse == true)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Disables the Movement on this same GameObject. Nothing here undoes this or the timeScale of
    /// 0; PauseMenu.Revive and Restart set timeScale back to 1.
    /// </summary>
    public void Die()
    {
        deathScreen.SetActive(true);

        // stop movement scipt
        var movementScript = gameObject.GetComponent<Movement>();
        movementScript.enabled = false;
        PauseGame();

    }

    public void PauseGame(){
      Time.timeScale = 0f;
      paused = true;
    }

    //This is meant for all damage the player takes

    public void TakeDamage(float damage, bool shakeCam)
    {
        // Health is not clamped. For example, 10 health minus 30 damage stores -20, which is at or
        // below zero and leads to Die.
        this.playerhealth-=damage;
        if (playerhealth <= 0)
        {
            deathSound.Play();

            Debug.Log("Player = dead");
            this.Die();
        }
        else
        {
            // Play sound damageTaken
            damageTakenSound.Play();
            Debug.Log("damage done");
        }
        healthBarScript.SetHealth(playerhealth);
    }

    public void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Sets three outcomes. A ranged weapon sets shootON on and meleeON off, a melee weapon does
    /// the reverse, and no weapon turns both off. DamageRadius gets matching flags in each case.
    /// WeaponHolderScript.SetMelee and SetRanged also call this method, as does ControllerSwitch.
    /// </summary>
    public void ChangeAttackMethod(bool weapon, bool meleeWeapon)
    {
        //weapon = a weapon is selected
        //meleeweapon = the weapon is classified as a melee weapon
        //doesnt activate the gameobject, but prepares the range visualisation
        if (weapon == true)
        {
            weaponSelected = true;
            if (meleeWeapon == true)
            {
                melee = true;
                createShot.shootON = false;
                //if meele is on, and weapon is selected too
                damageRadius.meeleOn = true;
                damageRadius.WeaponSelected = true;
                meleeScript.meleeON = true;
            }
            else
            {
                melee = false;
                createShot.shootON = true;
                //if meele is false, and weapon is selected the cool shot :)
                damageRadius.meeleOn = false;
                damageRadius.WeaponSelected = true;
                meleeScript.meleeON = false;
            }
        }
        else
        {
            weaponSelected = false;
            melee = false;
            //if player has no weapon equiped, cursor gets deactivated
            damageRadius.WeaponSelected = false;
            createShot.shootON = false;
            damageRadius.meeleOn = false;
            meleeScript.meleeON = false;
        }

        // Runs after every branch, so a mode change or an input change both refresh the cursor
        // set, the holder's aim source and the movement axes.
        damageRadius.checkDistance(playingWithMouse);
        weaponHolderScript.ChangeInput(playingWithMouse);
        movement.controllerMode = !playingWithMouse;
    }
    /// <summary>
    /// Calling ChangeAttackMethod with the current flags leaves the attack mode unchanged and only
    /// spreads the new input mode.
    /// </summary>
    public void ControllerSwitch(bool controller)
    {
        playingWithMouse = !controller;
        ChangeAttackMethod(weaponSelected, melee);
    }
    /// <summary>
    /// Writes the three flags as 0 or 1 for Start to read back, then PlayerPrefs.Save writes them
    /// to disk.
    /// </summary>
    public void Save(){
      //create and save new playerpref
        //settings:
        PlayerPrefs.SetInt("Melee", Convert.ToInt32(melee));
        PlayerPrefs.SetInt("WeaponSelected", Convert.ToInt32(weaponSelected));
        PlayerPrefs.SetInt("PlayingWithMouse", Convert.ToInt32(playingWithMouse));
      PlayerPrefs.Save();
    }
}
