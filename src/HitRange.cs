/*
 * Keeps a melee range circle on the player's position each frame and shows it only while meeleOn
 * is true. It also copies radius into DamageRadius, so the aim indicator there uses the same
 * length.
 */
using UnityEngine;

public class HitRange : MonoBehaviour
{
    public float radius;
    Vector3 size;
    public GameObject circle;
    public GameObject player;
    public DamageRadius damageRadius;
    public bool meeleOn;
    public bool showCircle;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        damageRadius = GameObject.Find("DamageRadius").GetComponent<DamageRadius>();
        if (meeleOn == true)
        {
            circle.SetActive(true);
        }
        else
        {
            circle.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (meeleOn == true)
        {
            circle.SetActive(true);
        }
        else
        {
            circle.SetActive(false);
        }
        // localScale is a diameter, so a radius of 1.5 gives a circle scaled 3 by 3.
        size = new Vector3(radius * 2, radius * 2, 0);
        circle.transform.localScale = size;
        transform.position = player.transform.position;
        damageRadius.radius = radius;
    }



}
