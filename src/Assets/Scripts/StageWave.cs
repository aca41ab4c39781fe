using UnityEngine;

/// <summary>
/// A count of -1 spawns forever. A count of 0 makes a pause that only runs out its cooldown.
/// </summary>
public class StageWave
{
    /// <summary>
    /// The type of enemy this wave will spawn.
    /// </summary>
    public EnemyType enemyType;
    /// <summary>
    /// The total number of the current enemy type to spawn
    /// </summary>
    public int count;
    /// <summary>
    /// The delay in seconds between spawning each enemy
    /// </summary>
    public float coolDown;
    /// <summary>
    /// The varialble used internally (ignore if not modifying current wave)
    /// tracks the current cooldown time remaining before next spawn
    /// </summary>
    public float currentCooldown;
    /// <summary>
    /// The time in seconds to wait after the previous wave has started spawning its enemies
    /// </summary>
    public float waitTime;
    /// <summary>
    /// The timestamp for the stage at which the current wave start spawning enemies
    /// </summary>
    public float activatedStageTime;
    /// <summary>
    /// The timestamp for the stage at which this wave is able to spawn enemies
    /// </summary>
    public float stageTime;
    /// <summary>
    /// Set to true to wait as long as possible until any previous waves are finished spawning their enemies to start this wave
    /// Setting this to false will allows waves to stack on top of each other
    /// </summary>
    public bool waitForPreviousToFinish;
    /// <summary>
    /// The total number that's been spawned from this wave
    /// Will be 0 when all enemies in this wave are destroyed
    /// </summary>
    public float spawned;

    /// <summary>
    /// Instantiates the wave
    /// </summary>
    /// <param name="enemyType">The enum type of the enemy. Will spawn correct enemy prefab (see Enemy.cs for more information) </param>
    /// <param name="count">The total number of enemies of this type to spawn in this wave</param>
    /// <param name="coolDown">The result of a Random.Range call between coolDown - coolDownRandomness and coolDown (in seconds)</param>
    /// <param name="waitTime">The time (in second) to wait after the previous wave has started spawning its enemies</param>
    /// <param name="stageTime">The amount of stage time after the game has started before this wave can spawn enemies. Setting this will override the first 2 rules, so use -1 for default</param>
    /// <param name="waitForPreviousToFinish">This indicates whether to wait for all previous waves to be done spawning before applying waitTime. Also used to make stagetime more accurate to when the wave starts spawning</param>
    public StageWave(EnemyType enemyType, int count, float coolDown, float waitTime, float stageTime, bool waitForPreviousToFinish)
    {
        this.enemyType = enemyType;
        this.count = count;
        this.coolDown = coolDown;
        this.waitTime = waitTime;
        this.waitForPreviousToFinish = waitForPreviousToFinish;
        this.stageTime = stageTime;
        // A pause wave starts with its full cooldown, so the controller counts it down before
        // removing it. A spawning wave starts at 0, so its first enemy appears as soon as it is
        // due.
        if (count == 0)
            currentCooldown = coolDown;
        else
            currentCooldown = 0;
        // -1 marks the wave as not yet reached; the controller stamps the stage time on first
        // evaluation.
        activatedStageTime = -1;
        spawned = 0;
    }

    /// <summary>
    /// This waits for earlier waves, so it also holds back later waves with stageTime -1 until it
    /// is removed.
    /// </summary>
    public StageWave(float coolDown) : this(EnemyType.SHARK, 0, coolDown, 0, -1, true)
    {
    }

    public StageWave(EnemyType enemyType, int count, float coolDown, bool waitForPreviousToFinish) : this (enemyType, count, coolDown, 0, -1, waitForPreviousToFinish)
    {
    }

    /// <summary>
    /// An int stageTime such as 0 picks this overload rather than the bool one. The wave never
    /// waits and is never skipped by waiting waves.
    /// </summary>
    public StageWave(EnemyType enemyType, int count, float coolDown, float stageTime) : this(enemyType, count, coolDown, 0, stageTime, false)
    {
    }
    
    /// <summary>
    /// This ignores spawned, unlike the controller's removal check.
    /// </summary>
    public bool isWaveDone()
    {
        return count == 0 && currentCooldown <= 0;
    }
}
