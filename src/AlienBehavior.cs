/*
 * Drives an alien enemy. Each UpdateState it fires at the player when both are on the same floor,
 * the player is within maxShooting horizontally and the alien faces them. Otherwise it wanders,
 * choosing a new direction at most every two seconds. Every live alien is kept in a static list,
 * and one player Unit is cached in a static field shared by all aliens.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlienBehavior : UnitBehavior
{
    public static List<AlienBehavior> Index
    {
        get {
            if (_index == null) { _index = new List<AlienBehavior>() ; }
            return _index;
        }
    }

    private static List<AlienBehavior> _index; 
    public static Unit player;

    public Unit alien;

    private float _lastShotFired;
    private float _lastTimeChangedDirection;
    public int maxShooting;

    private void Awake()
    {
        Index.Add(this);
        // Looked up by the Player tag only once, by the first alien to wake.
        if (player == null ) { player = GameObject.FindGameObjectWithTag("Player").GetComponent<Unit>() ; }
        alien = GetComponent<Unit>();
        _lastTimeChangedDirection = Time.time;

        // Range(0,101) yields 0 to 100, so values 41 to 100 give about a 59% chance of a fully
        // transparent sprite.
        if (  DifficultyManager.Instance.currentDifficulty > 20 && Random.Range(0,101) > 40 )    // Makes Aliens Invisible
        {
            var sprite = GetComponent<tk2dSprite>();
            Color color = sprite.color;
            color.a = 0.0f;

            sprite.color = color;
        }

        Move();
    }

    private void OnDestroy()
    {
        Index.Remove(this);
    }
    
    protected override void UpdateState()
    {
        // Ghost mode stops movement but still lets the alien shoot.
        if (LevelManager.Instance.ghostmode) // Makes the Alien stand still when you're a ghost.
        {
            currentState = UnitState.Standing;
        }

        if (player.currentFloor == alien.currentFloor)
        {
            if ( Mathf.Abs(player.transform.position.x - transform.position.x) < maxShooting )
            {
                // A non-identity rotation counts as facing right, so only a player to the right is
                // shot. The return skips Move for that update.
                if (!transform.rotation.Equals(Quaternion.identity))
                {
                    if (player.transform.position.x > transform.position.x) { Shoot(); return; }
                }
                else if (player.transform.position.x < transform.position.x) { Shoot(); return; }
            }
        }

        if (!LevelManager.Instance.ghostmode) { Move(); }   // Move when you're not a ghost.
    }

    private void Move()
    {
        // Limits direction changes to at most one every two seconds.
        if (Time.time < (_lastTimeChangedDirection + 2.0f)) { return; }

        _lastTimeChangedDirection = Time.time;

        // Within 50 units of the left bound it turns right, and within 50 of the right bound it
        // turns left. Otherwise each way has an even chance, since 50 of the values 0 to 99 are
        // even.
        if (Mathf.Abs(transform.position.x - Unit.MovementBounds.x) < 50.0f) { currentState = UnitState.MovingRight; }
        else if (Mathf.Abs(transform.position.x - Unit.MovementBounds.y) < 50.0f) { currentState = UnitState.MovingLeft; }
        else { currentState = Random.Range(0, 100)%2 == 0 ? UnitState.MovingRight : UnitState.MovingLeft; }
    }

    /// <summary>
    /// _lastShotFired starts at 0, so outside ghost mode the first shot comes once game time
    /// reaches five seconds. In ghost mode there is no cooldown at all.
    /// </summary>
    private void Shoot()
    {
        // The shot cooldown only applies when you're not a ghost.
        if (!LevelManager.Instance.ghostmode) { if (Time.time < (_lastShotFired + 5.0f)) { return; } }

        _lastShotFired = Time.time;
        currentState = UnitState.Shooting;
    }
}
