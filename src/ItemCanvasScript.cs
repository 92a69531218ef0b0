/*
 * Runs the weapon selection menu. Two TextMesh Pro dropdowns pick a melee and a ranged weapon by
 * index, and those indexes are passed to WeaponHolderScript. Opening or closing the canvas pauses
 * or resumes the game through both GlobalScore's paused flag and Time.timeScale.
 */
using UnityEngine;
using TMPro;

public class ItemCanvasScript : MonoBehaviour
{
    public string MeleeWeapon;
    public string RangedWeapon;

    public TMP_Dropdown Ranged;
    public TMP_Dropdown Melee;

    public bool active;

    public int meleew, rangedw;
    public GameObject Canvas;

    public GlobalScore globalScore;
    public WeaponHolderScript weaponHolder;
    // Start is called before the first frame update
    void Start()
    {
        globalScore = GameObject.Find("Player").GetComponent<GlobalScore>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void GetMelee()
    {
        Debug.Log(Melee.value);
        meleew = Melee.value;
        weaponHolder.SetMelee(meleew);
        

    }
    public void GetRanged()
    {
        Debug.Log(Ranged.value);
        rangedw = Ranged.value;
        weaponHolder.SetRanged(rangedw);
    }

    public void Exit()
    {
        // Both dropdown choices are applied before closing, so the weapon holder matches what the
        // menu shows when time resumes.
        GetMelee();
        GetRanged();
        SetCanvasActive(false);

    }
    public void SetCanvasActive(bool a)
    {
        if(a)
        {
            Canvas.SetActive(true);
            globalScore.paused = true;
            // A time scale of zero stops time-scaled updates, Invoke timers and physics while the
            // menu is open.
            Time.timeScale = 0f;
        }
        else
        {
            Canvas.SetActive(false);
            globalScore.paused = false;
            Time.timeScale = 1f;
        }

    }

}
