/*
 * Holds a melee weapon's settings: the enemy layer mask, damage, attack speed and its Animator.
 */
using UnityEngine;

public class MeleeWeaponScript : MonoBehaviour
{
    public LayerMask EnemyLayer;
    public float damage;
    public float attackSpeed;
    public Animator animator;
}
