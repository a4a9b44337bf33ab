/*
 * Starting after startTime seconds and repeating every repeatTime seconds, spawns the notes prefab
 * at a random x between minX and maxX and at the spawner's own y and z.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject notes;
    public float startTime;
    public float repeatTime;
    public float minX;
    public float maxX;

    void Start()
    {
        InvokeRepeating("SpawnNote", startTime, repeatTime);
    }

    void SpawnNote()
    {
            float randomX = Random.Range(minX, maxX);
            Vector3 pos = new Vector3(randomX, transform.position.y, transform.position.z);
            Instantiate(notes, pos, Quaternion.identity);
    }
}
