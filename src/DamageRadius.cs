using UnityEngine;

public class DamageRadius : MonoBehaviour
{
    public GameObject aimThing;
    public GameObject player;
    public float radius;
    public GameObject intC; //interaction cursor
    public GameObject attC; // attack cursor
    public GameObject shootC; // shoot cursor
    public bool meeleOn;
    public bool WeaponSelected;
    public float width;
    public bool playingWithMouse;


    //for smart cursor
    // current mouse position on screen
    public Vector3 mouseScreenPosition;
    // current mouse position in world
    public Vector3 mouseWorldPosition;
    public Camera cam;

    Vector3 size;

    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.Find("Camera").GetComponent<Camera>();
        // read last configuration
        checkDistance(this.playingWithMouse);
    }

    // Update is called once per frame
    void Update()
    {
        if(this.meeleOn == true){
            size = new Vector3(width, this.radius, 0);
            aimThing.transform.localScale = size;
        }
        else{
            size = new Vector3(1.5f, this.radius, 0);
            aimThing.transform.localScale = size;
        }



        // update cursor position
        if (playingWithMouse == true)
        {
            // get current mouse position
            mouseScreenPosition = Input.mousePosition;
            // get world position from mouse position
            transform.position = cam.ScreenToWorldPoint(
                new Vector3(mouseScreenPosition.x, mouseScreenPosition.y, cam.nearClipPlane + 1));
        }
    }
    public void checkDistance(bool mouse)
    {
        //only circle = not playing with mouse = right analog input for direction
        if (mouse == false)
        {

            aimThing.SetActive(true);
            attC.SetActive(false);
            intC.SetActive(false);
            shootC.SetActive(false);
            this.playingWithMouse = false;

        }
        // default cursor,not meele,will shoot: ready to attack
        else if ((this.meeleOn == false) && (this.WeaponSelected == true))
        {
            aimThing.SetActive(false);
            attC.SetActive(false);
            intC.SetActive(false);
            shootC.SetActive(true);
            this.playingWithMouse = true;
        }
        // with melee cursor, no ranged weapon : melee only
        else if ((this.meeleOn == true) && (this.WeaponSelected == true))
        {
            aimThing.SetActive(true);
            attC.SetActive(true);
            intC.SetActive(false);
            shootC.SetActive(false);
            this.playingWithMouse = true;

        }

        // with crosshair, interactive cursor
        else if (this.WeaponSelected == false)
        {
            aimThing.SetActive(false);
            attC.SetActive(false);
            intC.SetActive(true);
            shootC.SetActive(false);
            this.playingWithMouse = true;
        }
    }
}
