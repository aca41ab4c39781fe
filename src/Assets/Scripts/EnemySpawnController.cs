/*
 * Runs each stage's enemy waves as an ordered list of StageWave objects that Update advances once
 * per frame during GAME. spawnStage or spawnTutorial fills the list. processStageWaves then walks
 * it in order, spawning off-screen enemies through makeEnemy on each wave's cooldown and holding
 * back later waves behind any wave flagged to wait. It drops a wave once it has nothing left to
 * spawn and all its enemies are gone. removeEnemy lowers a wave's live count, and an empty list
 * marks the stage CLEAR.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemySpawnController : MonoBehaviour
{
    public static EnemySpawnController instance;
    /// <summary>
    /// Indexed by the integer value of EnemyType, so the array order has to follow the enum.
    /// </summary>
    public GameObject[] enemyPrefabs;
    /// <summary>
    /// The Hot Grand Fallen's Transform component. This is what the enemies will attack (used heavily in the Enemy.cs).
    /// </summary>
    public Transform hotGF;
    /// <summary>
    /// The game object to hold all enemies (makes organization easier in the software engineering realm)
    /// </summary>
    public Transform enemyContainer;
    /// <summary>
    /// Seconds of stage play, advanced only at the end of processStageWaves, so paused time is not
    /// counted.
    /// </summary>
    public float stageTime;
    private System.Collections.ArrayList stageWaves;
    void Awake()
    {
        instance = this;
        stageWaves = new ArrayList();
    }
    void Update()
    {
        if (StageController.instance.stageState == StageController.StageState.GAME)
        {
            if (stageWaves.Count > 0)
            {
                if (StageController.instance.stageState != StageController.StageState.PAUSE)
                    processStageWaves();
            }
            else
                StageController.instance.stageState = StageController.StageState.CLEAR;
        }
    }
    public void processStageWaves()
    {
        // Once a waitForPreviousToFinish wave is seen, later waves with the default stageTime of
        // -1 are skipped until that wave leaves the list; the flagged wave itself is still
        // processed.
        bool foundPrevious = false;
        // Stays true only if every wave has a negative count; a zero-count delay wave also clears
        // it.
        bool isAllInfinite = true;
        for (int i = 0; i < stageWaves.Count; i++)
        {
            StageWave currentStageWave = (StageWave) stageWaves[i];
            // Infinite waves will have a count of -1, and should not qualify
            // This check will make sure no stage is perpetually stuck
            if (currentStageWave.count >= 0)
                isAllInfinite = false;
            // Waves with an explicit stageTime are never held back; the stage two wave with
            // stageTime 0 and waitTime 10 starts ten seconds after it is first evaluated, whatever
            // the waves ahead are doing.
            if (foundPrevious && currentStageWave.stageTime == -1) continue;
            if (currentStageWave.waitForPreviousToFinish)
                foundPrevious = true;
            // Set the activatedStageTime once when it is being evaluated;
            if (currentStageWave.activatedStageTime == -1)
                currentStageWave.activatedStageTime = stageTime;
            // Negative counts mark infinite waves: makeEnemy keeps lowering them (-1, -2, ...), so
            // they never reach zero.
            if (currentStageWave.count != 0)
            {
                // A stageTime of -1 always passes; waitTime counts from activatedStageTime, not
                // from stage start.
                if (currentStageWave.stageTime <= stageTime && currentStageWave.waitTime <= stageTime - currentStageWave.activatedStageTime)
                {
                    if (currentStageWave.currentCooldown <= 0)
                    {
                        makeEnemy(currentStageWave);
                        Debug.Log("Spawning for wave " + i + ": " + currentStageWave.count + " left");
                        // After the last spawn the cooldown stays at zero or below, so the wave
                        // can be removed once its enemies are gone.
                        if (currentStageWave.count != 0)
                            currentStageWave.currentCooldown = currentStageWave.coolDown;
                    }
                    else
                        currentStageWave.currentCooldown -= Time.deltaTime;
                }
            }
            else
            {
                // A delay wave such as StageWave(1f) starts with currentCooldown 1 and no enemies,
                // so it blocks later waves for one second and then leaves.
                if (currentStageWave.currentCooldown <= 0 && currentStageWave.spawned == 0)
                {
                    stageWaves.RemoveAt(i);
                    // Steps back so the element shifted into this index is not skipped.
                    --i;
                    continue;
                }

                currentStageWave.currentCooldown -= Time.deltaTime;
            }
        }
        
        // With only infinite waves left the stage would never end, so they become finished waves
        // that drop out once their live enemies are removed.
        if (isAllInfinite)
        {
            foreach (StageWave stageWave in stageWaves)
            {
                stageWave.count = 0;
                stageWave.currentCooldown = 0;
            }
        }
        stageTime += Time.deltaTime;
    }

    public void spawnTutorial(int stage)
    {
        // Three single-enemy waves with three-second delays between them, each waiting for the
        // ones before it; the enemy is the EnemyType at position stage - 1 in enum value order.
        for (int i = 0; i < 6; i++)
        {
            if (i % 2 == 0)
            {
                stageWaves.Add(new StageWave((EnemyType) Enum.GetValues(typeof(EnemyType)).GetValue(stage - 1), 1, 0, true));
            }
            else
            {
                stageWaves.Add(new StageWave(3));
            }
        }
    }
    
    public void spawnStage(int stage)
    {
        switch (stage)
        {
            case 1:
                getStageOneEnemies(); break;
            case 2:
                getStageTwoEnemies(); break;
            case 3:
                getStageThreeEnemies(); break;
            case 4:
                getStageFourEnemies(); break;
            case 5:
                getStageFiveEnemies(); break;
            default:
                getStageDebugEnemies(); break;
        }
    }
    private void getStageOneEnemies()
    {
        stageWaves.Clear();
        // Add regular enemies first
        stageWaves.Add(new StageWave(EnemyType.SHARK, 10, 3, true));
        stageWaves.Add(new StageWave(1f));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 10, 2, true));
        stageWaves.Add(new StageWave(1f));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 10, 1, true));
        // Its stageTime of 3 exempts it from the blocking above, so it spawns a shark every 1.5
        // seconds until only infinite waves remain.
        stageWaves.Add(new StageWave(EnemyType.SHARK, -1, 1.5f, 3));
    }

    private void getStageTwoEnemies()
    {
        stageWaves.Clear();
        stageWaves.Add(new StageWave(EnemyType.SHARK, 10, 3, false));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 5, 2, true));
        stageWaves.Add(new StageWave(1f));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 10, 3, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 1, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 2, 10, 0, true));
        stageWaves.Add(new StageWave(1f));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 3, 3, false));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 5, 2, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 0.5f, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 2, true));
    }
    private void getStageThreeEnemies()
    {
        stageWaves.Clear();
        stageWaves.Add(new StageWave(EnemyType.SHARK, 10, 3, false));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 5, 2, true));
        stageWaves.Add(new StageWave(1f));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 5, 3, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 2, true));
        stageWaves.Add(new StageWave(1));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 4, 7, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 0.5f, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 10, 5, true));
        stageWaves.Add(new StageWave(EnemyType.JELLYFISH, -1, 5, 0));
    }
    private void getStageFourEnemies()
    {
        stageWaves.Add(new StageWave(EnemyType.SHARK, 7, 5, false));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 5, 5, true));
        stageWaves.Add(new StageWave(1f));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 4, 4.5f, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 5, 5, true));
        stageWaves.Add(new StageWave(1));
        stageWaves.Add(new StageWave(EnemyType.PUFFERFISH, 3, 4, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 2, 5, false));
        stageWaves.Add(new StageWave(EnemyType.SHARK, 7, 5, true));
        stageWaves.Add(new StageWave(EnemyType.JELLYFISH, -1, 5, 0f));
        stageWaves.Add(new StageWave(EnemyType.MINE, -1, 10, 0f));
    }

    private void getStageFiveEnemies()
    {
        stageWaves.Add(new StageWave(EnemyType.LIFEGUARD, 5, 3, 6, 0f, false));
    }

    private void getStageDebugEnemies()
    {
    }
    Vector3 getPositionOutsideScreen()
    {
        // Half the viewport's world-space diagonal plus one unit; a 16 by 12 view has diagonal 20,
        // giving radius 11.
        float offscreenDistance = (Vector3.Distance(Camera.main.ViewportToWorldPoint(Vector3.zero), Camera.main.ViewportToWorldPoint(Vector3.one)) / 2) + 1;
        // Integer Random.Range excludes 359, so the angle is a whole degree from 0 to 358; the
        // point lies on a circle around the world origin.
        Vector3 position = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 359), Vector3.forward) * Vector3.right * offscreenDistance;
        position.z = 0f;
        return position;
    }
    public GameObject makeEnemy(StageWave wave)
    {
        GameObject E = Instantiate(enemyPrefabs[(int)wave.enemyType], getPositionOutsideScreen(), Quaternion.identity);
        E.transform.SetParent(enemyContainer);
        E.GetComponent<Enemy>().target = hotGF;
        // Lets the enemy pass its own wave to removeEnemy.
        E.GetComponent<Enemy>().parentStageWave = wave;
        // processStageWaves reads spawned and count to decide when the wave is finished.
        wave.spawned++;
        wave.count--;
        return E;
    }

    /// <summary>
    /// Method called when an enemy is destroyed.
    /// Decrements the amount of enemies in that wave
    /// </summary>
    /// <param name="wave"></param>
    public void removeEnemy(StageWave wave)
    {
        wave.spawned--;
    }

    /// <summary>
    /// Destroys all enemies, and clears all enemy spawning.
    /// </summary>
    internal void destroyAllEnemies()
    {
        // With the list cleared, Update marks the stage CLEAR on its next GAME frame.
        stageWaves.Clear();
        foreach (Transform child in enemyContainer)
        {
            Destroy(child.gameObject);
        }
    }
}
