/*
 * Spawns an alien at its own position and floor each time spawnDelay seconds of enabled time pass,
 * and tracks all spawners in a static list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlienSpawner : Unit
{
    public float spawnDelay = 15.0f;
    public Floor floor;
    private float _timer;
    private static List<AlienSpawner> _index;

    private GameObject AlienPrefab { get { return LevelManager.Instance.alienPrefab; } }

    public static List<AlienSpawner> Index
    {
        get {
            if (_index == null) { _index = new List<AlienSpawner>() ; }
            return _index;
        }
    }

    private void Awake()
    {
        // The guard keeps each spawner listed only once.
        if (!Index.Contains(this)) { Index.Add(this); }
        UpdatePosition();
    }

    private void OnDestroy()
    {
        Index.Remove(this);
    }

    private void OnEnable()
    {
        // Re-enabling restarts the full delay.
        _timer = 0.0f;
    }

    protected override void Update()
    {
        _timer = _timer + Time.deltaTime;

        if (_timer < spawnDelay) { return; }

        SpawnAlien();

        // The timer is reset rather than reduced, so any overshoot past spawnDelay is dropped.
        _timer = 0.0f;
    }
    
    protected override void LateUpdate(){}

    /// <summary>
    /// Deactivated rather than destroyed, so it stays in Index but stops spawning.
    /// </summary>
    public override void Die()
    {
        gameObject.SetActive(false);
    }

    public void SpawnAlien()
    {
        var alien = ((GameObject)Instantiate(AlienPrefab)).GetComponent<Unit>();
        alien.transform.position = transform.position;
        alien.currentFloor = floor;
    }
}
