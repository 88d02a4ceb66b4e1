/*
 * A roaming ghost driven by a per-frame state machine over Idle, Roam, Chase and Attack, moving on
 * a NavMesh between rooms supplied by SpawnManager. Each Update first refreshes player detection
 * and a proximity check against other ghosts, then runs the handler for the current state, which
 * may set the state for the next frame. Idle waits a random time in a coroutine before roaming.
 * Detection sends Idle or Roam into Chase, which asks SpawnManager to disable the other ghosts
 * until the chase is given up. Its AudioSource follows RadioManager's on/off flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Yurei : MonoBehaviour
{
    [Header("Idle Settings")]
    [Space]
    public float idleTime = 5f;
    public float idleSpeed = 1.8f;
    public float roamDistance = 10f;

    [Header("Chase/ Attack Settings")]
    [Space]
    public float detectionRange = 20f;
    public float angle = 45f;
    public float fovDistance = 30f;
    public float chaseRange = 20f;

    public float chaseSpeed = 5f;
    public float attackDistance = 3f;

    [HideInInspector]
    public NavMeshAgent agent;
    // True while an IdleWaitTime is pending, so one idle period starts only one wait.
    [HideInInspector]
    public bool idleWaiting;
    /// <summary>
    /// Filled in Start from SpawnManager. It must not be empty, since Random.Range(0, 0) returns 0
    /// and rooms[0] is then read.
    /// </summary>
    List<Room> rooms = new List<Room>();
    /// <summary>
    /// Whether targetDestination holds a chosen room. Idle and a warp clear it, so the next Roam
    /// picks a room afresh.
    /// </summary>
    bool targetSet;
    /// <summary>
    /// Set only by PlayerDetection and cleared only when a chase is given up, so a detection
    /// persists through Idle and Roam until Chase handles it.
    /// </summary>
    bool playerDetected;

    Vector3 targetDestination;
    Transform thisTransform;
    Transform player;
    AudioSource source;

    Animator anim;

    [Header("State Settings")]
    public States current;
    private void Awake()
    {
        thisTransform = transform;
        agent = GetComponent<NavMeshAgent>();
        player = FindObjectOfType<PlayerLocomotion>().transform;
        anim = GetComponentInChildren<Animator>();
        source = GetComponent<AudioSource>();

        // The int overload excludes the maximum, giving 0 to 100. AICheck compares these values to
        // decide which of two nearby ghosts moves away.
        int priority = Random.Range(0, 101);
        agent.avoidancePriority = priority;
    }

    private void Start()
    {
        current = States.Idle;
        rooms = SpawnManager.instance.GetRooms();
    }
    private void Update()
    {
        ChangeStates();

        if (RadioManager.instance.IsOn)
        {
            source.enabled = true;
        }
        else
            source.enabled = false;
    }

    void ChangeStates()
    {
        float distance = Vector3.Distance(thisTransform.position, player.position);

        PlayerDetection(distance);
        AICheck();

        switch (current)
        {
            case States.Idle:
                IdleState(distance);
                break;
            case States.Roam:
                RoamState();
                break;
            case States.Chase:
                ChaseState(distance);
                break;
            case States.Attack:
                AttackState(distance);
                break;
        }
    }

    void IdleState(float distance)
    {
        if (!agent.isOnNavMesh)
        {
            SpawnManager.instance.ResetAIPosition(distance);
        }

        targetSet = false;

        anim.SetBool("Idle", true);
        anim.SetBool("Walk", false);
        anim.SetBool("Attack", false);

        if (!idleWaiting)
        {
            idleWaiting = true;
            StartCoroutine(IdleWaitTime());
        }
        if (playerDetected)
        {
            current = States.Chase;
        }
    }

    void RoamState()
    {
        if (!targetSet)
        {
            int room = Random.Range(0, rooms.Count);
            targetDestination = rooms[room].gameObject.transform.position;
            targetSet = true;
        }

        // Measured before SetDestination. Under roamDistance the ghost counts as arrived and
        // returns to Idle, unless the detection check below overrides it.
        float distance = Vector3.Distance(targetDestination, thisTransform.position);

        anim.SetBool("Idle", false);
        anim.SetBool("Walk", true);
        anim.SetBool("Attack", false);

        agent.speed = idleSpeed;
        agent.SetDestination(targetDestination);

        if (distance < roamDistance)
        {
            current = States.Idle;
        }
        if (playerDetected)
        {
            current = States.Chase;
        }
    }

    void ChaseState(float distance)
    {
        anim.SetBool("Walk", true);
        anim.SetBool("Attack", false);

        // Cancels a pending IdleWaitTime, which would otherwise set Roam mid-chase. idleWaiting is
        // cleared so the next Idle can start a fresh wait.
        StopAllCoroutines();
        idleWaiting = false;
        agent.speed = chaseSpeed;
        agent.destination = player.position;
        agent.isStopped = false;

        SpawnManager.instance.DisableAllYurei(this);

        // Giving up happens only beyond chaseRange and fovDistance, as the chasing ghost faces the
        // player and would see them again at once. SpawnManager's EnableAllYurei pairs with the
        // DisableAllYurei call above.
        if (distance > chaseRange && distance > fovDistance)
        {
            playerDetected = false;
            current = States.Roam;

            SpawnManager.instance.EnableAllYurei();
        }
        // Checked last, so an attack within reach wins over any state set above.
        if (player.gameObject.activeSelf && distance <= attackDistance)
        {
            current = States.Attack;
        }
    }

    void AttackState(float distance)
    {
        anim.SetBool("Walk", false);
        anim.SetBool("Idle", false);

        agent.destination = player.position;
        POV();

        // Leaving reach returns to Chase, whose handler restarts the agent that POV stopped.
        if (distance > attackDistance)
        {
            current = States.Chase;
        }


    }
    void PlayerDetection(float distance)
    {
        // The angle between the ghost's facing and the direction to the player, from 0 to 180
        // degrees. It is compared with angle, so the cone spans twice angle in total.
        float playerAngle = Vector3.Angle(player.position - thisTransform.position, thisTransform.forward);

        if (player.gameObject.activeSelf)
        {
            // Either test is enough on its own. At the defaults, a player 25 units away and 30
            // degrees off-axis is caught by the cone (25 < 30, 30 < 45) though outside
            // detectionRange (20).
            if (distance < fovDistance && playerAngle < angle)
            {
                playerDetected = true;
            }
            if (distance < detectionRange)
            {
                playerDetected = true;
            }
        }
    }

    void POV()
    {
        Vector3 direction = player.position - transform.position;
        // Y is zeroed so the ghost turns only about the vertical axis. Slerping half-way each
        // frame halves the remaining angle per frame.
        Quaternion lookRot = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, 0.5f);
        agent.isStopped = true;
        anim.SetBool("Attack", true);
    }

    void AICheck()
    {
        List<Yurei> ai = new List<Yurei>(FindObjectsOfType<Yurei>());

        foreach (Yurei y in ai)
        {
            // When two ghosts are closer than the audio range, only the one with the lower
            // avoidancePriority value warps to a random room. Equal values move neither ghost.
            if (y != this && Vector3.Distance(thisTransform.position, y.thisTransform.position) < source.maxDistance
                && agent.avoidancePriority < y.agent.avoidancePriority)
            {
                int room = Random.Range(0, rooms.Count);
                agent.Warp(rooms[room].transform.position);
                targetSet = false;
            }
        }
    }
    IEnumerator IdleWaitTime()
    {
        // With the default idleTime of 5, the wait falls between 3 and 5 seconds.
        float time = Random.Range(3f, idleTime);
        yield return new WaitForSeconds(time);
        idleWaiting = false;
        current = States.Roam;
    }

    private void OnDisable()
    {
        // Deactivating stops the pending wait, so the next idle starts a new one.
        idleWaiting = false;
    }

    void OnDrawGizmos()
    {
        // Gizmos can draw in the editor before Awake runs, so the transform is cached here too.
        thisTransform = transform;

        Gizmos.DrawWireSphere(thisTransform.position, detectionRange);
        Gizmos.DrawWireSphere(thisTransform.position, chaseRange);

        Quaternion leftAngle = Quaternion.AngleAxis(-angle, Vector3.up);
        Quaternion rightAngle = Quaternion.AngleAxis(angle, Vector3.up);

        Vector3 leftAngleDir = leftAngle * thisTransform.forward;
        Vector3 rightAngleDir = rightAngle * thisTransform.forward;

        // The rays start one unit along the ghost's up vector and mark the cone edges at plus and
        // minus angle, fovDistance long.
        Gizmos.DrawRay(thisTransform.position + thisTransform.up, leftAngleDir * fovDistance);
        Gizmos.DrawRay(thisTransform.position + thisTransform.up, rightAngleDir * fovDistance);
    }
}
