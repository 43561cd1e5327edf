/*
 * Spawns bird prefabs at random points in random zones, once on Start if spawnOnStart is set and
 * then every spawnTimer seconds. Each bird is parented here, handed the shared birdZone and fixed
 * animation multipliers, and kept in a list whose oldest entry is dropped every despawnTimer
 * seconds while the list is non-empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirdSpawner : MonoBehaviour
{
    [SerializeField] private GameObject birdObject;
    [SerializeField] private float spawnTimer = 10f;
    [SerializeField] private float despawnTimer = 25f;
    [SerializeField] private EntityZone[] spawnZones;
    [SerializeField] private EntityZone birdZone;
    [SerializeField] private Vector3 overwriteScale;
    [SerializeField] private bool spawnOnStart;

    private List<GameObject> birdObjects;
    private float currentSpawnTimer;
    private float currentDespawnTimer;

    private void Awake()
    {
        birdObjects = new List<GameObject>();
    }

    private void Start()
    {
        if (spawnOnStart)
        {
            SpawnBird();
        }
    }

    private void Update()
    {
        // The timer resets to 0 rather than subtracting spawnTimer, so any overshoot from a long
        // frame is discarded.
        currentSpawnTimer += Time.deltaTime;
        if (currentSpawnTimer >= spawnTimer)
        {
            SpawnBird();
            currentSpawnTimer = 0;
        }

        if (birdObjects.Count > 0)
        {
            currentDespawnTimer += Time.deltaTime;
            if (currentDespawnTimer >= despawnTimer)
            {
                currentDespawnTimer = 0;
                birdObjects.RemoveAt(0);
            }
        }
    }

    private void SpawnBird()
    {
        // spawnZones must hold at least one zone, because the int overload of Random.Range
        // excludes its upper bound and an empty array leaves index 0 out of range.
        int spawnZoneIndex = Random.Range(0, spawnZones.Length);
        Vector3 spawnpoint = spawnZones[spawnZoneIndex].GetRandomPointInZone(1f);

        GameObject bird = Instantiate(birdObject, spawnpoint, Quaternion.identity, transform);
        BirdsIdle idle = bird.GetComponent<BirdsIdle>();
        idle.birdZone = birdZone;
        idle.idleAnimationMultiplier = 0;
        idle.flyAwayAnimationMultiplier = 1;

        bird.transform.localScale = overwriteScale;
        birdObjects.Add(bird);
    }
}
