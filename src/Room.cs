/*
 * On Awake, activates objectsToSpawn distinct random entries of objects, redrawing whenever an
 * already active one is picked.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    public GameObject[] objects;

    public int objectsToSpawn = 1;

    private void Awake()
    {
        for(int i = 0; i < objectsToSpawn; i++)
        {
            int randNum = Random.Range(0, objects.Length);

            if(!objects[randNum].activeSelf)
            {
                objects[randNum].SetActive(true);
            }
            else
            {
                // Retrying needs at least objectsToSpawn inactive entries, or the loop never ends.
                i--;
            }
        }
    }

}
