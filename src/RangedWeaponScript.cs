/*
 * Holds a ranged weapon's settings: the bullet prefab, fire interval, launch force, magazine
 * values and muzzle transform.
 */
using UnityEngine;

public class RangedWeaponScript : MonoBehaviour
{
    public GameObject shot;
    public float timeBetweenShot;
    public float bulletForce;
    public float magazineSize;
    public float magazine;
    public Transform spawnAtPos;
}
