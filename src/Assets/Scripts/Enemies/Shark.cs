/*
 * Sharks swim straight at the target and are defeated by slapping the snout with the hand, after
 * which they turn back toward their spawn point and accelerate away. A bat hit at maximum speed
 * stuns a shark for two seconds. Using tongs or defuse on the snout gets the tool bitten and
 * disabled until the button is released. stunTimer drives the stunned state.
 */
using System;
using UnityEngine;

public class Shark : Enemy
{
    /// <summary>
    /// Spawn position, which a defeated shark heads back toward.
    /// </summary>
    protected Vector3 origin;

    protected float stunTimer;

    public int bapsLeft = 1;

    public BoxCollider2D snootCollider;
    public GameObject stun;
    public AudioClip slap;
    AudioSource audioSource;
    protected override void Init()
    {
        origin = transform.position;
        // Speed falls in [1, 2], and a scale of 1/speed puts the size in [0.5, 1], so faster
        // sharks are smaller.
        speed = Mathf.Abs(RandomGaussian(-100f, 100f)) / 100f + 1f;
        transform.localScale = Vector3.one * (1f / speed) ;
        audioSource = GetComponent<AudioSource>();
    }

    protected override void EnemyUpdate()
    {
        // Any positive timer forces STUNNED, whatever set the timer.
        if(stunTimer > 0f)
        {
            enemyState = EnemyState.STUNNED; 
        }
        switch (enemyState)
        {
            case EnemyState.ATTACKING:
                transform.right = target.transform.position - transform.position;
                break;
            case EnemyState.DEFEATED:
                // Speed grows by 10 × speed × dt each frame, which is roughly exponential. For
                // example, 1.5 at 0.02 s becomes 1.8.
                speed += speed * 10f * Time.deltaTime;
                break;
        }
        if (enemyState != EnemyState.STUNNED)
            transform.position += transform.right * speed * Time.deltaTime;
        else
        {
            // When the timer runs out, the shark resumes ATTACKING. A release that zeroes the
            // timer takes effect here on the next frame.
            stunTimer -= Time.deltaTime;
            if(stunTimer <= 0f)
            {
                enemyState = EnemyState.ATTACKING;
                stun.SetActive(false);
            }
        }
    }

    protected override void onHandInteract()
    {
        if(enemyState != EnemyState.STUNNED)
        {
            if (snootCollider.bounds.Contains(PlayerInputController.instance.mousePosition))
            {
                bapsLeft--;
                // With the default of 1, the first snout slap defeats the shark.
                if (bapsLeft <= 0)
                {
                    transform.right = origin - transform.position;
                    enemyState = EnemyState.DEFEATED;
                }
                audioSource.PlayOneShot(slap, PlayerPreferences.soundVolume);
            }
        }
        
    }

    protected override void onBaseballInteract()
    {
        if (PlayerInputController.instance.isMaxSpeed())
        {
            stun.SetActive(true);
            // Set again on every held frame at max speed, so the stun lasts two seconds from the
            // last such frame.
            stunTimer = 2f;
        }
    }

    protected override void onTongsInteract()
    {
        biteTool();
    }

    protected override void onTongsRelease()
    {
        releaseTool();
    }

    protected override void onDefuseInteract()
    {
        biteTool();
    }

    protected override void onDefuseRelease()
    {
        releaseTool();
    }

    protected override void onKnifeInteract()
    {
    }
    void biteTool()
    {
        if (enemyState != EnemyState.STUNNED)
        {
            if (snootCollider.bounds.Contains(PlayerInputController.instance.mousePosition))
            {
                stunTimer = 1f;
                // Disabling the tool makes the shark non-interactable, so defuse holds stop
                // reaching it. Tongs holds and the release still reach it because Enemy.Update
                // checks those outside the interactable test.
                PlayerInputController.instance.toolIsEnabled = false;
                PlayerInputController.instance.sensitivityModifier = 0f;
            }
        }
    }

    void releaseTool()
    {
        // Restores the tool however the grab ended. Zeroing the timer ends any stun on the next
        // update.
        stunTimer = 0f;
        PlayerInputController.instance.toolIsEnabled = true;
        PlayerInputController.instance.sensitivityModifier = 1f;
    }
}
