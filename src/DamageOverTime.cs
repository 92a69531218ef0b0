/*
 * Deals damage to the player in timed ticks. StartProcess sets the tick damage, gap and count.
 * Update applies a tick whenever no gap is pending, Invoke clears the gap after timeforGap
 * seconds, and EndProcess resets all state once the count is reached.
 */
using UnityEngine;

public class DamageOverTime : MonoBehaviour
{
    private GlobalScore globalScore;
    public Transform player;
    private bool enabled;
    private bool gap;
    private float damagePerGap;
    private float timeforGap;
    private int damageCount;
    private int damageMaxCount;

    // Start is called before the first frame update
    void Start()
    {
        enabled = false;
        player = GameObject.Find("Player").transform;
        globalScore = player.GetComponent<GlobalScore>();
    }

    // Update is called once per frame
    void Update()
    {
        if(enabled)
        {
            if(damageCount < damageMaxCount && !gap)
            {
                damageCount++;
                gap = true;
                Invoke("ResetGap",timeforGap);
                globalScore.TakeDamage(damagePerGap,false);
            }
            else if(damageCount >= damageMaxCount)
            {
                EndProcess();
            }
        }
    }
    public void StartProcess(float damage, float timegap, float totalTime)
    {
        // Nothing starts if the player's health is already 0 or below.
        if (globalScore.playerhealth > 0)
        {
            // The tick count is total time over gap, rounded. For example, 5 s at 1.5 s gives
            // 3.33, so 3 ticks, the first landing at once.
            damageMaxCount = (int)Mathf.Round(totalTime / timegap);
            damagePerGap = damage;
            enabled = true;
            timeforGap = timegap;
        }
    }

    public void EndProcess()
    {
        enabled = false;
        gap = false;
        damagePerGap = 0;
        timeforGap = 0;
        damageCount = 0;
        damageMaxCount = 0;
    }
    public void ResetGap()
    {
        gap = false;
    }
}
