/*
 * Shows an interaction prompt while the object named Player stays inside this trigger, and opens
 * the item-switch canvas when Interact is pressed during that time. Start looks up the player, its
 * GlobalScore and the ItemSwitchCanvas by name, so both must exist in the scene before this
 * starts. The trigger callbacks set buttonActivated through InteractionOnActive, and Update reads
 * it each frame.
 */
using UnityEngine;
using TMPro;
using Unity.VisualScripting;

public class ItemBoxScript : MonoBehaviour
{
    private WeaponHolderScript weaponHolder;
    private GlobalScore globalScore;
    private ItemCanvasScript itemCanvasScript;
    /// <summary>
    /// True only between the player's trigger stay and exit, and it gates Interact in Update.
    /// </summary>
    private bool buttonActivated = false;
    private GameObject Player;
    public GameObject InteractUI;
    public GameObject ControllerInt;
    public GameObject MouseInt;

    void Start()
    {
        Player = GameObject.Find("Player");
        globalScore = Player.GetComponent<GlobalScore>();
        itemCanvasScript = GameObject.Find("ItemSwitchCanvas").GetComponent<ItemCanvasScript>();
    }
    void Update()
    {
        if ((Input.GetButtonDown("Interact") == true) && (buttonActivated == true))
        {
                Debug.Log("Itembox Opened");
                itemCanvasScript.SetCanvasActive(true);
        }

    }


    /// <summary>
    /// Runs every physics step while the player overlaps, so the controller or mouse prompt follows
    /// a change of input device.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.GameObject() == Player)
        {
            InteractionOnActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GameObject() == Player)
        {
            InteractionOnActive(false);
        }
    }

    public void InteractionOnActive(bool a)
    {
        if (a)
        {
            InteractUI.SetActive(true);
            buttonActivated = true;
            if (globalScore.OnController())
            {
                ControllerInt.SetActive(true);
                MouseInt.SetActive(false);
            } else
            {
                ControllerInt.SetActive(false);
                MouseInt.SetActive(true);
            }
        }
        else
        {
            InteractUI.SetActive(false);
            buttonActivated = false;
        }
    }

    public void SetPauseTrue()
    {
        globalScore.PauseGame();
    }
}
