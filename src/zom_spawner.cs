/*
 * Spawns gameplay zombies forever from a coroutine started in Start. After a random wait it
 * instantiates a random prefab and plays a growl for the first two prefabs. It then places the
 * zombie at the left spawn point with speed 1, or at the right one with speed -1 and a 180 degree
 * turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zom_spawner : MonoBehaviour
{
    [SerializeField] GameObject[] zomReference;
    GameObject spawnedZom;

    [SerializeField] private Transform leftPos, rightPos;
    private audio_manager audioManager;
    int randomIndex;
    int randomSide;
    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<audio_manager>();
    }
    private void Start()
    {

        StartCoroutine(SpawnZombies());
    }
    IEnumerator SpawnZombies()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1, 3)); // Wait for 1 to 2 seconds before spawning a zombie

            // The int overload excludes the max, so any index of zomReference can come up; with an
            // empty array the Instantiate below fails.
            randomIndex = Random.Range(0, zomReference.Length);
            randomSide = Random.Range(0, 2); // Randomly select a side to spawn the zombie from (0 = left, 1 = right)


            spawnedZom = Instantiate(zomReference[randomIndex]);

            // Prefabs past index 1 spawn without a sound.
            if (randomIndex == 0)
            {
                audioManager.PlaySFX(audioManager.zom1);
            }
            else if (randomIndex == 1)
            {
                audioManager.PlaySFX(audioManager.zom2);
            }


            if (randomSide == 0)
            {

                spawnedZom.transform.position = leftPos.position;
                // Random.Range(1, 2) on ints always returns 1; the prefab must carry a zom
                // component for this line to work.
                spawnedZom.GetComponent<zom>().speed = Random.Range(1, 2);
            }
            else
            {

                spawnedZom.transform.position = rightPos.position;
                spawnedZom.GetComponent<zom>().speed = -Random.Range(1, 2);
                // Turning 180 degrees about Y mirrors the right-side zombie to match its negative
                // x travel.
                spawnedZom.transform.Rotate(new Vector3(0, 180, 0));
            }


        }
    }
}
