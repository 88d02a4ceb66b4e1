/*
 * Handles the player's spawn and the ghost roster. Awake records existing ghosts, the player and
 * all rooms. Start places the player at a random lamp from LampManager and starts SpawnYurei. A
 * room joins the spawn list once its NavMeshObstacle is disabled, and ResetAIPosition warps ghosts
 * among those rooms. AddYurei adds a ghost in a random room on each effigy burn until yureiCount
 * is reached. DisableAllYurei hides all but one ghost, and EnableAllYurei brings the hidden ones
 * back as Idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    private List<Yurei> yureis = new List<Yurei>();
    public Yurei yurei; 
    public int yureiCount = 5;
    [SerializeField] private List<Room> rooms = new List<Room>();
    private Room[] roomToAdd;
    public int yPos = 2;
    public float waitTime = 10f;
    PlayerLocomotion player;
    private int currentYurei;
    public static SpawnManager instance;

    private void Awake() {
        if (instance != null && instance != this) {
            Destroy(this);
        }
        else {
            instance = this;
        }
        Yurei[] ghosts = FindObjectsOfType<Yurei>();
        foreach (Yurei ghost in ghosts)
        {
            yureis.Add(ghost);
        }
        player = FindObjectOfType<PlayerLocomotion>();
        roomToAdd = FindObjectsOfType<Room>();
        // Starts at the number of ghosts already in the scene, so AddYurei adds only yureiCount
        // minus that.
        currentYurei = ghosts.Length;
    }

    private void Start()
    {
        SpawnInPlayer();
        // The player's position just after spawning becomes the reference for ghost distances.
        StartCoroutine(SpawnYurei(player.transform.position));
    }

    public void ResetAIPosition(float distanceFromSource)
    {
        foreach (Room room in roomToAdd)
        {

            // Inactive children are searched too. A room joins once its obstacle is disabled, and
            // joined rooms are never removed.
            NavMeshObstacle navObstacle = room.GetComponentInChildren<NavMeshObstacle>(true);
            if (!navObstacle.enabled && !rooms.Contains(room))
            {
                rooms.Add(room);                
            }
        }

        foreach (Yurei ghost in yureis)
        {
            // Needs at least one room in the list, because each ghost draws its own random room.
            int randomRoomIndex = Random.Range(0,rooms.Count);
            Vector3 randomLocation = rooms[randomRoomIndex].transform.position;
            
            // A ghost moves only if the drawn room is farther away than distanceFromSource. For
            // example, with a distance of 30, a room 25 away leaves the ghost in place.
            if (Vector3.Distance(ghost.transform.position, randomLocation) > distanceFromSource)
            {
                // Stopping its coroutines and clearing idleWaiting before Warp puts the ghost into
                // a fresh Idle state at the new spot.
                ghost.StopAllCoroutines();
                ghost.idleWaiting = false;
                ghost.agent.Warp(randomLocation);
                ghost.current = States.Idle;
            }
        }
    }

    public List<Room> GetRooms() { 
        return rooms;
    }
    private Vector3 SpawnPlayer() {
        List<SafeLamp> spawnPoints = LampManager.instance.SpawnPoints();        
        int randomIndex = Random.Range(0, spawnPoints.Count);
        // Takes the lamp's x and z at the fixed height yPos. The list can include hidden lamps.
        Vector3 spawn = new Vector3(spawnPoints[randomIndex].transform.position.x, yPos, spawnPoints[randomIndex].transform.position.z);
        return spawn;
    }
    
    public bool AddYurei() {
        // Returns true once the cap is reached and nothing is added. For example, 3 starting
        // ghosts with a cap of 5 allow two additions.
        if ( currentYurei < yureiCount ) {
            SpawnInYurei();
            currentYurei++;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Hides every ghost, inactive ones included, for waitTime seconds. It then shows them and calls
    /// ResetAIPosition with each ghost's distance from currentPosition.
    /// </summary>
    public IEnumerator SpawnYurei(Vector3 currentPosition) {
        Yurei[] ghosts = FindObjectsOfType<Yurei>(true);
        foreach (Yurei ghost in ghosts) {
            ghost.gameObject.SetActive(false);
        }
        
        yield return new WaitForSeconds(waitTime);
        foreach (Yurei ghost in ghosts)
        {
            // Distance is measured before the ghost is shown again. ResetAIPosition covers every
            // ghost on each pass, so earlier ghosts can be moved again.
            float distance = Vector3.Distance(currentPosition, ghost.transform.position);
            ghost.gameObject.SetActive(true);
            ResetAIPosition(distance);
        }
    }

    public void SpawnInPlayer() {
        // The integer overload excludes its upper bound, so the yaw is a whole number from 0 to
        // 179 degrees.
        float playerRotation = Random.Range(0, 180);
        player.transform.position = SpawnPlayer();
        player.transform.rotation = Quaternion.Euler(0, playerRotation, 0);
    }
    
    public void SpawnInYurei() {        
        int randomIndex = Random.Range(0, rooms.Count);
        Yurei ai = Instantiate(yurei, rooms[randomIndex].transform.position, Quaternion.identity);
        // Adding to the roster means later resets and hide or show calls include this ghost.
        yureis.Add(ai);
    }

    public void DisableAllYurei(Yurei ai) {
        foreach (Yurei yurei in yureis) {
            // ai stays active, and every other recorded ghost is deactivated.
            if (yurei != ai) { 
                yurei.gameObject.SetActive(false);
            }
        }
    }
    public void EnableAllYurei() { 
        foreach (Yurei yurei in yureis) {
            if (!yurei.gameObject.activeSelf) {
                yurei.gameObject.SetActive(true);
                // Only ghosts that were hidden are reactivated and set to Idle.
                yurei.current = States.Idle;
            }
        }
    }
}
