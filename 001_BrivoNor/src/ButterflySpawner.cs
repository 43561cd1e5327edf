/*
 * Spawns butterflies one at a time after randomized delays, giving each a path from
 * ButterflyPathfinding. Once the quota is spent and every spawned butterfly is gone, it loads the
 * next scene. Spawned objects are parented under this transform, and the child count recorded in
 * Awake is the baseline that shows all of them have gone. With endlessSpawning set, the scene
 * switch is never reached.
 */
using UnityEngine;

[RequireComponent(typeof(ButterflyPathfinding))]
public class ButterflySpawner : MonoBehaviour
{
    [Space]
    [Tooltip("The number of butterflies that should spawn.")]
    [SerializeField] private int butterflyCount = 25;

    [Space]
    [Tooltip("The prefab of the butterfly")]
    [SerializeField] private GameObject butterfly;
    [Tooltip("The minimum speed the butteflies should have.")]
    [SerializeField] private float minSpeed = 0.02f;
    [Tooltip("The maximum speed the butteflies should have.")]
    [SerializeField] private float maxSpeed = 0.04f;

    [Space]
    [Tooltip("The static time it should take for a butterfly to spawn")]
    [SerializeField] private float spawnTimer = 5f;
    [Tooltip("How much the spawntime should be offsetted by")]
    [SerializeField] private float timerOffset = 1f;

    [SerializeField] private bool endlessSpawning;

    private ButterflyPathfinding _pathfinding;
    private int _butterfliesToSpawn;
    private int _initialChildCount;
    private float _currentTimer;
    private bool _loadingNextScene;

    private void Awake()
    {
        _pathfinding = GetComponent<ButterflyPathfinding>();
        _initialChildCount = transform.childCount;
    }

    private void Start()
    {
        _butterfliesToSpawn = butterflyCount;
        _currentTimer = 0;
        _loadingNextScene = false;
    }

    private void Update()
    {
        // The timer counts down only while positive. At zero a spawn is attempted every frame
        // until one succeeds, because a failed attempt leaves the timer at zero.
        if (_currentTimer <= 0)
        {
            if (_butterfliesToSpawn > 0 || endlessSpawning)
            {
                SpawnButterfly();
            }
            else
            {
                // The flag stops LoadNextScene from being called again on every later frame.
                if (transform.childCount == _initialChildCount && !_loadingNextScene)
                {
                    _loadingNextScene = true;
                    StaticLevelSwitching.LoadNextScene(false);
                }
            }
        }
        else
        {
            _currentTimer -= Time.deltaTime;
            // Clamping stops a negative overshoot from skipping the zero check.
            _currentTimer = Mathf.Max(0, _currentTimer);
        }
    }

    private void SpawnButterfly()
    {
        PathPair pair = _pathfinding.GetRandomCoordinates();
        if (pair.successful)
        {
            PathResult result = ButterflyPathfinding.StartFindPath(pair.startPos, pair.targetPos);
            if (result.success)
            {
                GameObject butterflyObject = Instantiate(butterfly, pair.startPos, Quaternion.identity, transform);
                Butterfly butterflyScript = butterflyObject.GetComponent<Butterfly>();
                butterflyScript.InitializePath(result);
                butterflyScript.speed = Random.Range(minSpeed, maxSpeed);

                SoundManager.Instance.PlayLocalSound("butterfly", butterflyObject.transform.position);
                
                // Only successful spawns use up the quota. With spawnTimer 5 and timerOffset 1,
                // the next delay falls between 4 and 6 seconds.
                _butterfliesToSpawn--;
                _currentTimer = Random.Range(spawnTimer - timerOffset, spawnTimer + timerOffset);
            }
        }
    }
}
