/*
 * Makes this object trail the Player, moving it part of the way toward the player's position plus
 * offset on every physics step.
 */
using UnityEngine;
public class SmoothCamera : MonoBehaviour
{

    public Transform Target;
    public Vector3 offset;
    [Range(1, 10)] public float smoothFactor;

    private void Start()
    {
        Target = GameObject.Find("Player").GetComponent<Transform>();
    }
    public void FixedUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        Vector3 targetPosition = Target.position + offset;
        // The Lerp fraction is smoothFactor times the fixed step. For example, 5 with a 0.02 s
        // step closes 10 percent of the remaining gap per step, so the motion eases in.
        Vector3 smoothPosition = Vector3.Lerp(transform.position, targetPosition, smoothFactor * Time.fixedDeltaTime);
        transform.position = smoothPosition;
    }
}
