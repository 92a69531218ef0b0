/*
 * Holds the weapon GameObjects, rotates the holder toward the mouse or the right stick, and puts
 * it in front of or behind other sprites by angle. It also copies the stats of the selected weapon
 * into MeleeScript or CreateShot. Start loads the chosen melee and ranged indices from
 * PlayerPrefs. GlobalScore.Start then calls SetWeaponAtBegin, which uses globalScore, meleeScript,
 * createShot and those indices. These values are only in place once this Start has run, or if they
 * were set in the inspector. SetMelee and SetRanged call back into GlobalScore.ChangeAttackMethod.
 */
using UnityEngine;

  public class WeaponHolderScript : MonoBehaviour
  {
      public Camera cam;
      public GlobalScore globalScore;
      public MeleeScript meleeScript;
      public CreateShot createShot;
      public bool inForeground;


      public GameObject[] weaponArray; //  all weapons in the game
      public GameObject[] MeleeArray; // all melee weapons
      public GameObject[] RangedArray; // all ranged weapons
      public bool playingWithMouse;

      public int meleew;       // selected melee weapon
      public int rangedw;      // selected ranged weapon

      Vector3 mousePos;
      bool flipped;
      void Start()
      {
          cam = GameObject.Find("Camera").GetComponent<Camera>();
          globalScore = GameObject.Find("Player").GetComponent<GlobalScore>();
          meleeScript = GameObject.Find("Player").GetComponent<MeleeScript>();
          createShot = GameObject.Find("Player").GetComponent<CreateShot>();
          // set selected weapons
          rangedw = PlayerPrefs.GetInt("rangedw");
          meleew = PlayerPrefs.GetInt("meleew");
          Debug.Log(rangedw);
          Debug.Log(meleew);

      }

      /// <summary>
      /// Only the array that matches IsMelee gets a weapon activated; this method does not touch
      /// the other array.
      /// </summary>
      public void SetWeaponAtBegin(){
          if (globalScore.IsMelee() == true)
          {
              Debug.Log("was set to melee");
              SetMelee(meleew);
              MeleeArray[meleew].SetActive(true);
              SetMeleeValues(meleew);
              //sets weapon
          }else{
              Debug.Log("was set to ranged");
              SetRanged(rangedw);
              RangedArray[rangedw].SetActive(true);
              SetRangedValues(rangedw);
              // sets weapon
          }
      }

      // Update is called once per frame
      void Update()
      {
        // In mouse mode the angle points from the holder toward the cursor in world space.
        // Subtracting 90 makes "straight up" equal 0. For example, a cursor directly above gives
        // Atan2 = 90, so z = 0; a cursor to the right gives -90, which eulerAngles reports as 270.
        if (this.playingWithMouse == true)
        {
            // rotates weapon after mouse movement
            mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
            Vector3 direction = mousePos - transform.position;

            float angle = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg - 90f;

            transform.rotation = Quaternion.Euler(0, 0, angle);
        }
        else
        {
            // rotates weapon after right analog input
            float y = Input.GetAxis("Vertical2");
            float x = Input.GetAxis("Horizontal2");

            // With the stick at rest, both axes read 0 and Atan2(0, 0) is 0, so the angle becomes
            // -90, the same as aiming right.
            float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg - 90f;

            transform.rotation = Quaternion.Euler(0, 0, angle);
        }


        // flip weapon if necessary
        if (transform.eulerAngles.z - 180 < 0){
            if(flipped != true){
                transform.localScale = new Vector3(-1, 1, 1);
                flipped = true;
            }
        }else if (transform.eulerAngles.z - 180 > 0){
            if(flipped){
                transform.localScale = new Vector3(1, 1, 1);
                flipped = false;
            }
        }
        // bring weapon in foreground, if its rotated upwards
        if (transform.eulerAngles.z > 45 && transform.eulerAngles.z < 315)
        {
            if(inForeground != true){
                inForeground = true;
                ChangeSortinglayer(inForeground);
            }
        }else{
            if(inForeground == true){
            inForeground = false;
            ChangeSortinglayer(inForeground);
            }
        }
      }

      /// <summary>
      /// Every entry of weaponArray needs a SpriteRenderer. Active or not, each one gets the same
      /// order: 2 in the foreground, 0 otherwise.
      /// </summary>
      public void ChangeSortinglayer(bool foreground) // sets the sortinglayer dynamically for all weapons
      {
          for (int i= 0; i < weaponArray.Length;i++){
              SpriteRenderer weapon = weaponArray[i].GetComponent<SpriteRenderer>();
              if (foreground == true){
                  weapon.sortingOrder = 2;
              }
              else{
                  weapon.sortingOrder = 0;
              }
          }
      }

      public void ChangeInput(bool mouse)
      {
          this.playingWithMouse = mouse;
      }
      /// <summary>
      /// Stores the index and copies its stats every time, but shows a weapon only in melee mode.
      /// Index 0 shows the first weapon, and any other index shows MeleeArray[1], so the code
      /// handles two melee weapons. ChangeAttackMethod(true, true) keeps melee on and refreshes the
      /// cursor.
      /// </summary>
      public void SetMelee(int w)
      {
          meleew = w;
          SetMeleeValues(meleew);
          if (globalScore.IsMelee() == true) // if the player uses a melee weapon
          {
              globalScore.ChangeAttackMethod(true,true);  // melee on
              if (meleew == 0)
              {
                  MeleeArray[0].SetActive(true);
                  MeleeArray[1].SetActive(false);
              }
              else
              {
                  MeleeArray[0].SetActive(false);
                  MeleeArray[1].SetActive(true);
              }
          }
          else
          {
              MeleeArray[0].SetActive(false);
              MeleeArray[1].SetActive(false);
              //spawn nothing because no melee weapon atm
              // fun fact...this makes "melee" global attribute essential
          }
      }
      /// <summary>
      /// Mirrors SetMelee for ranged weapons. It copies the stats every time but shows a weapon and
      /// calls ChangeAttackMethod(true, false) only when IsMelee is false. Index 0 shows
      /// RangedArray[0]; any other index shows RangedArray[1].
      /// </summary>
      public void SetRanged(int w)
      {
          rangedw = w;
          SetRangedValues(rangedw);
          if (globalScore.IsMelee() == false)
          {
              //spawn in and set selected weapon values
              globalScore.ChangeAttackMethod(true,false); // melee off
              if (rangedw == 0)
              {
                  RangedArray[0].SetActive(true);
                  RangedArray[1].SetActive(false);
              }
              else
              {
                  RangedArray[0].SetActive(false);
                  RangedArray[1].SetActive(true);
              }
              RangedArray[rangedw].SetActive(true);
          }
          else
          {
              //spawn nothing because is no ranged weapon
              RangedArray[0].SetActive(false);
              RangedArray[1].SetActive(false);
          }
      }
      /// <summary>
      /// v must be a valid MeleeArray index whose object has a MeleeWeaponScript.
      /// </summary>
      public void SetMeleeValues(int v)
      {
          MeleeWeaponScript meleeWeaponScript = MeleeArray[v].GetComponent<MeleeWeaponScript>();
          meleeScript.enemy = meleeWeaponScript.EnemyLayer;
          meleeScript.damage = meleeWeaponScript.damage;
          meleeScript.attackspeed = meleeWeaponScript.attackSpeed;
          meleeScript.anim = meleeWeaponScript.animator;
      }
      /// <summary>
      /// v must be a valid RangedArray index whose object has a RangedWeaponScript. Each call sets
      /// createShot.magazine to the value stored on that weapon object.
      /// </summary>
      public void SetRangedValues(int v)
      {
          RangedWeaponScript rangedWeaponScript = RangedArray[v].GetComponent<RangedWeaponScript>();
          createShot.shot = rangedWeaponScript.shot;
          createShot.timeBetweenShot = rangedWeaponScript.timeBetweenShot;
          createShot.bulletForce = rangedWeaponScript.bulletForce;
          createShot.magazineSize = rangedWeaponScript.magazineSize;
          createShot.magazine = rangedWeaponScript.magazine;
          createShot.spawnAtPos = rangedWeaponScript.spawnAtPos;
      }

      /// <summary>
      /// Both setters check IsMelee, so only the one matching the current mode shows a weapon and
      /// calls ChangeAttackMethod. Both still copy their stats.
      /// </summary>
      public void ChangeWeapon(){
          SetRanged(rangedw);
          SetMelee(meleew);
      }





      public void SetWeaponOnStart(bool melee){
      }


      /// <summary>
      /// Stores the two indices under the keys that Start reads back.
      /// </summary>
      public void Save(){
        PlayerPrefs.SetInt("rangedw", rangedw);
        PlayerPrefs.SetInt("meleew", meleew);
      }

  }
