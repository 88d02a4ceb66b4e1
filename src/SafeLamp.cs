/*
 * Keeps the NavMeshObstacle on while this component is enabled. When the player enters the
 * trigger, it starts SpawnManager's yurei spawn at the lamp's position.
 */
using UnityEngine;
using UnityEngine.AI;

public class SafeLamp : MonoBehaviour
{
    Yurei yurei;
    Transform thisTransform;
    [SerializeField] NavMeshObstacle obstacle;
    private void Awake()
    {
        yurei = FindObjectOfType<Yurei>();
        obstacle.enabled = false;
        thisTransform = transform;
    }

    private void OnEnable()
    {
        obstacle.enabled = true;
    }

    private void OnDisable()
    {
        obstacle.enabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<PlayerLocomotion>() != null)
        {
            // The coroutine runs on this component, so deactivating the lamp's GameObject stops
            // it.
            StartCoroutine(SpawnManager.instance.SpawnYurei(thisTransform.position));
        }
    }
}
