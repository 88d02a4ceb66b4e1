/*
 * A NavMesh ghost run as a three-step state machine: it waits idle, then walks toward the main
 * camera, then stops and attacks. OnEnable caches components and resets to Start. Update
 * dispatches on current every frame, and a coroutine supplies the timed switch from Start to Go.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EndGameGhost : MonoBehaviour
{
    public float idleTime = 5f;

    public float attackDistance = 3f;
    public float agentSpeed = 1.5f;

    NavMeshAgent agent;
    Transform thisTransform;
    Transform player;
    Animator anim;

    public EndStates current;

    private void OnEnable()
    {
        agent = GetComponent<NavMeshAgent>();
        thisTransform = transform;
        // The chase target is the main camera's transform, not a separate player object.
        player = Camera.main.transform;
        anim = GetComponentInChildren<Animator>();
        current = EndStates.Start;
    }

    private void Update()
    {
        States();
    }

    void States()
    {
        switch (current)
        {
            case EndStates.Start:
                StartState();
                break;
            case EndStates.Go:
                GoState();
                break;
            case EndStates.Attack:
                AttackState();
                break;
        }
    }

    void StartState()
    {
        agent.isStopped = true;
        StartCoroutine(WaitForNextState());
    }

    void GoState()
    {
        anim.SetBool("Walk", true);
        anim.SetBool("Idle", false);
        agent.isStopped = false;
        agent.destination = player.position;
        agent.speed = agentSpeed;

        // The destination is refreshed every frame before this check. No state leaves Attack, so
        // once the ghost is within attackDistance it stays stopped.
        if (Vector3.Distance(thisTransform.position, player.position) < attackDistance)
        {
            current = EndStates.Attack;
        }
    }

    void AttackState()
    {
        anim.SetBool("Attack", true);
        anim.SetBool("Walk", false);
        agent.isStopped = true;
    }

    IEnumerator WaitForNextState()
    {
        yield return new WaitForSeconds(idleTime);
        current = EndStates.Go;
    }
}
