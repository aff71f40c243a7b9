/*
 * FixedUpdate chooses a state from the enemy's distance to the player and to its spawn point, then
 * steers the NavMeshAgent. Update mirrors that state into the Animator, and animation events call
 * OnAttack or OnRangeAttack to deal damage. The enemy looks for the player only while well inside
 * its leash, drops the target beyond maxDistanceFromStart and walks home. Any health change makes
 * it target the player regardless of distance.
 */
using UnityEngine;


public class Enemy : MonoBehaviour
{
    enum State
    {
        Idle,
        Patrol,
        Moving,
        Attack
    }
    public float detectRadius;
    public float attackDistance;
    public Transform attackCheckPoint;
    public float attackCheckRadius;
    public Transform shotPoint;
    public Bullet bullet;
    public float shotForce;
    public float damage;
    Animator anim;
    Transform target;
    NavMeshAgent navAgent;
    /// <summary>
    /// Captured in Start; both leash distances are measured from this point.
    /// </summary>
    Vector3 startPosition;
    State state;
    public float minDistanceFromStart;
    public float maxDistanceFromStart;
    Transform tform;

    private void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        navAgent = GetComponent<NavMeshAgent>();
        tform = transform;
    }
    // Start is called before the first frame update
    void Start()
    {
        startPosition = tform.position;
        // Every health change on this enemy, such as a hit from the player, sets the player as
        // target even outside detectRadius.
        GetComponent<DestroyableObject>().OnHealthChanged += Agro;
    }

    void Agro(float currentHealth, float maxHealth)
    {
        // Takes the first PlayerDestroyableObject found in the scene, whatever caused the change.
        target = FindObjectOfType<PlayerDestroyableObject>().transform;
    }
    // Update is called once per frame
    void Update()
    {
        ControlAnimator();
    }

    private void FixedUpdate()
    {
        if (GameMenu.Instance.state != GameState.Game)
        {
            return;
        }
        if (target == null)
        {
            float dist = Vector3.Distance(tform.position, startPosition);
            // Searching happens only while the whole detect sphere fits inside the leash: with
            // detectRadius 10 and maxDistanceFromStart 30, only while under 20 units from start.
            if (dist + detectRadius < maxDistanceFromStart)
            {
                GetTarget();
            }
            // A target found above takes effect on the next FixedUpdate; this step still walks
            // home beyond minDistanceFromStart or stands still inside it.
            if (dist > minDistanceFromStart)
            {
                state = State.Moving;
                navAgent.Resume();
                navAgent.SetDestination(startPosition);
            }
            else
            {
                state = State.Idle;
                navAgent.Stop();
            }
        }
        else
        {
            float distFromStart = Vector3.Distance(tform.position, startPosition);
            // Straying past the leash clears the target, so the next step sends the enemy home.
            if (distFromStart > maxDistanceFromStart)
            {
                target = null;
            }
            if (target != null)
            {
                float dist = Vector3.Distance(tform.position, target.position);
                // Chases while farther than attackDistance; within it, it stops and faces the
                // target, with the height flattened so it turns only around the vertical axis.
                if (dist > attackDistance)
                {
                    state = State.Moving;
                    navAgent.Resume();
                    navAgent.SetDestination(target.position);
                }
                else
                {
                    state = State.Attack;
                    Vector3 tp = target.position;
                    tp.y = tform.position.y;
                    transform.LookAt(tp);
                    navAgent.Stop();
                }
            }
        }
    }

    void ControlAnimator()
    {
        anim.SetBool("attack", state == State.Attack);
        // Speed is the agent's real velocity, not the state, so it reaches zero only once the
        // agent is at rest.
        anim.SetFloat("speed", navAgent.velocity.magnitude);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        if (attackCheckPoint)
        {
            Gizmos.DrawWireSphere(attackCheckPoint.position, attackCheckRadius);
        }
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, detectRadius);
    }

    //Анимационный ивент
    public void OnAttack()
    {
        // Mask -1 checks every layer; only colliders with a DestroyableObject on the same object
        // are kept and the enemy's own is skipped, so other enemies in the sphere are hurt too.
        Collider[] cols = Physics.OverlapSphere(attackCheckPoint.position, attackCheckRadius, -1, QueryTriggerInteraction.UseGlobal);
        Collider[] dObjs = System.Array.FindAll<Collider>(cols, x => x.GetComponent<DestroyableObject>() != null);
        if (dObjs.Length > 0)
        {
            foreach (Collider c in dObjs)
            {
                DestroyableObject dObj = c.GetComponent<DestroyableObject>();
                if (dObj.gameObject != gameObject)
                {
                    dObj.TakeDamage(damage);
                }
            }
        }
    }

    /// <summary>
    /// Animation event for ranged attacks; it does nothing while there is no target.
    /// </summary>
    public void OnRangeAttack()
    {
        if(target != null)
        {
            Bullet bul = Instantiate(bullet, shotPoint.position, shotPoint.rotation);
            // Aims at the centre of the target's collider bounds rather than at its pivot.
            Vector3 targetPosition = target.GetComponent<Collider>().bounds.center;
            bul.transform.LookAt(targetPosition);
            bul.GetComponent<Rigidbody>().AddForce(bul.transform.forward * shotForce, ForceMode.VelocityChange);
            bul.GetComponent<Bullet>().damage = damage;
        }
    }

    void GetTarget()
    {
        Collider[] cols = Physics.OverlapSphere(transform.position, detectRadius);
        // The first collider tagged Player becomes the target; if none is found, the target is
        // cleared.
        Collider playerCol = System.Array.Find<Collider>(cols, x => x.CompareTag("Player"));
        if (playerCol)
        {
            target = playerCol.transform;
        }
        else
        {
            target = null;
        }
    }
}
