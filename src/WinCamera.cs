/*
 * Warps a NavMeshAgent to a randomly chosen Room's position, then again every 60 seconds. Rooms
 * are collected on enable, and at least one Room must exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Windows;

public class WinCamera : MonoBehaviour
{
    Room[] rooms;
    NavMeshAgent agent;
    private bool canWarp = true;

    private void OnEnable()
    {
        rooms = FindObjectsOfType<Room>();
        agent = GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
       if(canWarp)
       {
            StartCoroutine(SpawnIntoRoom());
            // Clearing the flag right after starting keeps a single coroutine running until it
            // sets canWarp back after its wait.
            canWarp = false;
       }
    }

    IEnumerator SpawnIntoRoom()
    {
        int randNum = Random.Range(0, rooms.Length);

        if(!agent.isOnNavMesh)
        {
            agent.Warp(rooms[randNum].transform.position);
        }
        else
        {
            agent.Warp(rooms[randNum].transform.position);
        }

        yield return new WaitForSeconds(60);

        canWarp = true;
    }
}
