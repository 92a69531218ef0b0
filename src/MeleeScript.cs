/*
 * Swings a melee attack on Fire1 while meleeON is set, damaging every collider on the enemy layers
 * within range of attackPoint, then blocks further swings until attackspeed seconds pass.
 */
using UnityEngine;

public class MeleeScript : MonoBehaviour
{
    public DamageRadius damageRadius;
    public LayerMask enemy;
    public float damage;
    public float attackspeed;
    public float range;
    public bool alreadyAttacked;
    public bool meleeON;
    public Animator anim;

    public Transform attackPoint;
    [SerializeField] private AudioSource swingAxtSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the DamageRadius value at twice range, so range 1.5 gives 3.
        damageRadius.radius = range * 2f;
        if (Input.GetButtonDown("Fire1") && !alreadyAttacked && meleeON)
        {
            Attack();
            // ResetAttack clears alreadyAttacked after attackspeed seconds, so 0.5 allows two
            // swings a second.
            Invoke("ResetAttack", attackspeed);
            alreadyAttacked = true;
        }
    }

    public void Attack()
    {
        swingAxtSound.Play();
        Collider2D[] enemiesToDamage = Physics2D.OverlapCircleAll(attackPoint.position, range, enemy);
        anim.SetTrigger("Attack");

        foreach(Collider2D enemyToDamage in enemiesToDamage)
        {
            enemyToDamage.GetComponent<BasicEnemy>().TakeDamage(damage);
            Debug.Log("melee damage hit Enemy");
        }
    }
    void ResetAttack()
    {
        alreadyAttacked = false;
    }
}
