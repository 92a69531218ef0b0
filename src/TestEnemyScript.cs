/*
 * Declares TestEnemyScript, a component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class TestEnemyScript : MonoBehaviour
{

}
