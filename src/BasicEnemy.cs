/*
 * Controls a NavMesh 2D enemy whose behaviour each frame depends on straight-line distance to the
 * Player. It patrols random points out of sight, chases within sightRange, and within attackRange
 * either fires a bullet or hits directly, throttled by timeBetweenAttacks via Invoke. FixedUpdate
 * compares positions to flip the sprite and toggle the running sound. Health feeds a health bar,
 * and death counts a kill and disables the agent, this script and the collider.
 */
using UnityEngine;
using UnityEngine.AI;

public class BasicEnemy : MonoBehaviour
{
    public NavMeshAgent agent;
    private GlobalScore globalscore;

    public LayerMask whatIsGround, whatIsPlayer;
    public int dropprob;

    public float health, maxhealth;
    public bool dead;
    public Sprite deadsprite;
    public GameObject sprite;

    public GameObject HealthUI;
    private healthBarScript healthBarScript;

    //Paralle standards
    public Transform player;

    //Patroling
    public Vector3 walkPoint;
    public bool walkPointSet;
    public float walkPointRange;
    //Speed while patroling
    public float patrolingSpeed;
    public float waitfornewWalkpoint;

    //Speed while player got indetified
    public float playerInSightSpeed;

    //Attacking variables
    public float timeBetweenAttacks;
    public bool alreadyAttacked;
    private Vector2 playerPOS;

    //Things to determinate attack behaviour
    public bool shootattack;

    //damage variables
    public float damage;

    //Shoot variables
    public GameObject Shotprefab;
    private float angle;
    public float bulletForce;
    //Variables for ranges of actions for players
    public float sightRange, attackRange, hearingRange;
    public bool playerInSightRange, playerInAttackRange;

    public Vector3 difference;
    public Vector3 oldPosition;


    [SerializeField]
    private AudioSource DestroyBulletSound;

    [SerializeField]
    private AudioSource runningSound;

    [SerializeField]
    private AudioSource attackSound;
    private void Start()
    {
        // Turning off rotation and up-axis updates keeps the agent moving on the XY plane without
        // rotating the sprite.
        agent.updateRotation = false;
        agent.updateUpAxis = false;

       health = maxhealth;
       this.healthBarScript = HealthUI.GetComponent<healthBarScript>();
       this.healthBarScript.SetMaxHealth(maxhealth);   
       this.healthBarScript.SetHealth(health); 
    }
    /// <summary>
    /// Awake runs before Start, so player, globalscore and agent are ready when Start and the first
    /// Update use them.
    /// </summary>
    private void Awake()
    {
        player = GameObject.Find("Player").transform;
        globalscore = player.GetComponent<GlobalScore>();
        agent = GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
        playerPOS = new Vector2 (player.transform.position.x, transform.position.y); 
        float dist = Vector3.Distance(player.position, transform.position);
        // When attackRange is below sightRange, the three checks never overlap. For example,
        // sightRange 10 and attackRange 3 give patrol above 10, chase from above 3 up to 10, and
        // attack at 3 or less.
        if(dist > sightRange)
        { 
            playerInAttackRange = false;    
            Patroling();
            Debug.Log("Patroling");
        }
        if (dist > attackRange && dist <= sightRange)
        {
            playerInAttackRange = false;

            ChasePlayer();
            Debug.Log("ChasePlayer");
        }
        if (dist <= attackRange)
        {
            playerInAttackRange = true;
            AttackPlayer();
            Debug.Log("AttackPlayer");
        }

        // This only switches the sound off; FixedUpdate turns it back on only while unpaused and
        // within hearingRange.
        if(globalscore.IsPaused())
        {
            runningSound.enabled = false;
        }
        

    }
    private void FixedUpdate()
    {
        // difference is previous position minus current, so its sign is opposite to the movement:
        // moving right makes x negative.
        difference = oldPosition - transform.position;
        oldPosition = transform.position;

        float dist = Vector3.Distance(player.position, transform.position);
        //Swapping sprite
        if(difference.x != 0 || difference.y != 0)
        {
            if(dist < hearingRange && !globalscore.IsPaused())
            {
                runningSound.enabled = true;
            }
            else { runningSound.enabled = false; }
        }
        else
        {
            runningSound.enabled = false;
        }

        // Because the sign is reversed, moving right gets scale x -1 and moving left gets 1. The
        // 0.001 dead zone keeps the facing while nearly still.
        if (difference.x < -0.001)
        {
            sprite.transform.localScale = new Vector3(-1f, 1f, 1f);
            
        }
        else if (difference.x > 0.001)
        {
            sprite.transform.localScale = new Vector3(1f, 1f, 1f);
        }
   
    }

    private void Patroling()
    {
        GetComponent<NavMeshAgent>().speed = patrolingSpeed;

     
        // A new point is picked only when none is set. walkPointReached runs after
        // waitfornewWalkpoint seconds and clears the flag unless either range flag is set.
        if (!walkPointSet)
        {
            SearchWalkPoint();
            Invoke("walkPointReached", waitfornewWalkpoint);
        }

        if(walkPointSet)
        {

            agent.SetDestination(walkPoint);
        }
    }
    private void walkPointReached()
    {
       if (!playerInAttackRange && !playerInSightRange)
        {
            walkPointSet = false;
        }
       
    }

    private void SearchWalkPoint()
    {
        // Offsets are drawn within plus or minus walkPointRange on each axis around the current
        // position, with z set to 0. For example, range 5 at (2,3) gives x in -3..7 and y in
        // -2..8.
        float randomY = Random.Range(-walkPointRange, walkPointRange);
        float randomX = Random.Range(-walkPointRange, walkPointRange);

        walkPoint = new Vector3(transform.position.x + randomX, transform.position.y + randomY, 0);
        walkPointSet = true;

    }

    private void ChasePlayer()
    {
        GetComponent<NavMeshAgent>().speed = playerInSightSpeed;
        agent.SetDestination(player.position);
    }

    /// <summary>
    /// Ranged enemies also hold fire while paused. Melee sets alreadyAttacked here, while shoot
    /// sets it itself.
    /// </summary>
    private void AttackPlayer()
    {
        if (shootattack){
            if (!alreadyAttacked && !globalscore.IsPaused())
            {
                shoot();             

            }
        }

        else{
            if (!alreadyAttacked)
            {
                DoDamage();
                alreadyAttacked = true;
                Invoke("ResetAttack", timeBetweenAttacks);
            }
        }

    }

    private void ResetAttack()
    {
        alreadyAttacked = false;
    }

    /// <summary>
    /// Damage lands only when playerInAttackRange is true, but the attack sound plays either way.
    /// </summary>
    public void DoDamage()
    {
        if (playerInAttackRange)
        {
            globalscore.TakeDamage(damage,true);
        }
        attackSound.Play();
    }
    public void shoot()
    {
        attackSound.Play();
        alreadyAttacked = true;

        Invoke("ResetAttack", timeBetweenAttacks);

        Vector3 difference = player.transform.position - transform.position;


        GetRotation(difference);

        var rb = Instantiate(Shotprefab, transform.position, transform.rotation).GetComponent<Rigidbody2D>();
        // GetRotation stores the angle, and subtracting 90 aims the bullet's local up, the push
        // direction, at the player. For example, a player straight to the right gives angle 0 and
        // z -90.
        rb.transform.eulerAngles = new Vector3(0,0,angle-90);
        rb.AddForce(rb.transform.up * bulletForce, ForceMode2D.Impulse);
    }

    public void EnemyTakeDamage(float damage)
    {
        
    }

    public void TakeDamage(float damage)
    {

        // Hits on an enemy at 0 or less health do nothing, so Die runs once; the bar still
        // receives the possibly negative health.
        if (health > 0)
        {
            health -= damage;
            Debug.Log("Enemy got hit");


            if (health <= 0)
            {
                Die();
            }

            this.healthBarScript.SetHealth(health);
        }
    }

    private void DeathAnim()
    {

    }

    private void Die()
    {
        globalscore.kills++;
         attackSound.enabled=false;
         runningSound.enabled=false;
        // Disabling the agent and this script stops movement and Update, and disabling the
        // collider stops further contacts with it.
        walkPoint = transform.position;
        sprite.GetComponent<SpriteRenderer>().sprite = deadsprite;
        gameObject.GetComponent<NavMeshAgent>().enabled = false;
        gameObject.GetComponent<BasicEnemy>().enabled = false;
        gameObject.GetComponent<PolygonCollider2D>().enabled = false;
    }

    private void GetRotation(Vector3 direction)
    {
        
        Vector3 normDirection = direction.normalized;
        // Atan2 gives -180 to 180 degrees, and adding 360 to negatives keeps angle within 0 to
        // 360. For example, straight down gives -90, which becomes 270.
        angle = Mathf.Atan2(normDirection.y, normDirection.x) * Mathf.Rad2Deg;
        if(angle<0){
            angle += 360;
        }
    }

    public void OnBulletDisappear(){
        DestroyBulletSound.Play();
    }
}
