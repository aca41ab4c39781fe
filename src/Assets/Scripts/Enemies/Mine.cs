/*
 * Mines drift toward the target like jellyfish. Holding the defuse tool on one for a total of one
 * second clears it, after which it fades out and is destroyed. A bat hit at maximum speed ends the
 * stage instead, and tongs only pin the mine in place while held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mine : Enemy
{
    Vector3 movementVector;
    /// <summary>
    /// Seconds of defuse hold required, which is also the progress bar's full x scale.
    /// </summary>
    float maxDefuseTimer = 1f;
    float defuseTimer;

    public Transform progressBar;

    protected override void EnemyUpdate()
    {
        if(enemyState == EnemyState.ATTACKING)
        {
            float distanceToCamera = Vector2.Distance(transform.position, target.position) - Camera.main.orthographicSize;

            if (enemyState != EnemyState.DEFEATED)
            {
                if (movementVector.magnitude <= speed * Time.deltaTime)
                {
                    movementVector = Vector3.zero;
                }
                else
                {
                    movementVector -= movementVector.normalized * speed * Time.deltaTime * (1f + (distanceToCamera >= 0f ? distanceToCamera : 0f));
                }
            }

            transform.position += (enemyState == EnemyState.DEFEATED ? Vector3.zero : ((target.position - transform.position).normalized * speed * Time.deltaTime))
                + movementVector.normalized * movementVector.magnitude * Time.deltaTime;
            // sink sets DEFEATED before its first yield, so this block stops running and the
            // coroutine starts only once.
            if (defuseTimer >= maxDefuseTimer)
            {
                StartCoroutine(sink());
            }
        }
    }

    IEnumerator sink()
    {
        progressBar.parent.gameObject.SetActive(false);
        enemyState = EnemyState.DEFEATED;
        // Alpha drops by half the frame time each frame, so over two seconds an opaque mine
        // reaches zero alpha as it is destroyed.
        float sinkTimer = 2f;
        while(sinkTimer > 0f)
        {
            Color c = renderer.color;
            c.a -= Time.deltaTime/2f;
            renderer.color = c;
            sinkTimer -= Time.deltaTime;
            yield return null;
        }
        Destroy(gameObject);
    }

    protected override void Init()
    {
        speed = Mathf.Abs(RandomGaussian(-50f, 50f)) / 100f + 0.5f;
        transform.localScale = Vector3.one * (1f + RandomGaussian(-0.2f, 0.2f));
        defuseTimer = 0f;
    }

    protected override void onBaseballInteract()
    {
        // Checked on every held frame of the bat, so only a max-speed contact explodes the mine.
        if (PlayerInputController.instance.isMaxSpeed())
        {
            // KABOOM
            StageController.instance.StageDefeatByMine();
        }
    }

    protected override void onDefuseInteract()
    {
        if (!progressBar.parent.gameObject.activeSelf)
        {
            progressBar.parent.gameObject.SetActive(true);
        }
        // Grows only while the button is held over the mine. Progress carries over between
        // separate holds, since nothing after Init resets it.
        defuseTimer += Time.deltaTime;
        progressBar.localScale = new Vector3(defuseTimer, 1f, 1f);
        
    }
    protected override void onDefuseRelease()
    {
        // Caps any overshoot so the timer sits at exactly the maximum.
        if (defuseTimer >= maxDefuseTimer)
        {
            defuseTimer = maxDefuseTimer;
        }
    }
    protected override void onHandInteract()
    {
        //nothing
    }
    protected override void onKnifeInteract()
    {
        //nothing
    }
    protected override void onTongsInteract()
    {
        enemyState = EnemyState.STUNNED;
        // The mine's position is not updated, and the controller's sensitivity modifier drops to 0
        // until release restores it to 1.
        PlayerInputController.instance.sensitivityModifier = 0f;
        
    }
    protected override void onTongsRelease()
    {
        enemyState = EnemyState.ATTACKING;
        PlayerInputController.instance.sensitivityModifier = 1f;
    }
}
