/*
 * Projectile that removes itself after dissapear seconds, or damages the first Enemy-tagged object
 * it enters.
 */
using UnityEngine;

public class ShootingScript : MonoBehaviour
{
    public int damage;
    public Collider2D collider2D;
    public float dissapear;
    [SerializeField] private AudioSource HitByGunSound;


    void Start()
    {
        Destroy(gameObject, dissapear);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("shot hit smth");
        if (collision.gameObject.tag == "Enemy")
        {
            Debug.Log("Enemy got hit");
            // Disabling the collider stops further hits, and the object is hidden but kept for one
            // second while the hit sound plays.
            collider2D.enabled = false;
            collision.gameObject.GetComponent<BasicEnemy>().TakeDamage(damage);
            HitByGunSound.Play();
            gameObject.GetComponent<Renderer>().enabled = false;
            Destroy(gameObject, 1f);
           
        }

    }
}
