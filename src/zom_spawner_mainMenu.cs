/*
 * Menu version of the zombie spawner: an endless coroutine waits 1 to 4 whole seconds,
 * instantiates a random prefab at the left or right spawn point, and gives its zom_mainMenu
 * component speed 1, or -1 with a 180 degree turn on the right side. It plays no sounds and needs
 * no audio_manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zom_spawner_mainMenu : MonoBehaviour
{
    [SerializeField] GameObject[] zomReference;
    GameObject spawnedZom;

    [SerializeField] private Transform leftPos, rightPos;
    int randomIndex;
    int randomSide;
    private void Start()
    {
        StartCoroutine(SpawnZombies());
    }
    IEnumerator SpawnZombies()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1, 5)); // Wait for 1 to 4 seconds before spawning a zombie

            randomIndex = Random.Range(0, zomReference.Length);
            randomSide = Random.Range(0, 2); // Randomly select a side to spawn the zombie from (0 = left, 1 = right)


            spawnedZom = Instantiate(zomReference[randomIndex]);


            if (randomSide == 0)
            {

                spawnedZom.transform.position = leftPos.position;
                // Random.Range(1, 2) on ints gives 1, so every menu zombie moves one unit per
                // second.
                spawnedZom.GetComponent<zom_mainMenu>().speed = Random.Range(1, 2);
            }
            else
            {

                spawnedZom.transform.position = rightPos.position;
                spawnedZom.GetComponent<zom_mainMenu>().speed = -Random.Range(1, 2);
                spawnedZom.transform.Rotate(new Vector3(0, 180, 0));
            }


        }
    }
}
