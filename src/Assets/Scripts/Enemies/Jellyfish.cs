/*
 * Jellyfish drift toward the target and can only be removed by grabbing them with tongs and
 * flinging them at maximum cursor speed. The hand and the bat only trigger player feedback.
 */
using UnityEngine;

public class Jellyfish : Enemy
{
    /// <summary>
    /// Knockback velocity from a fling, decayed toward zero each frame while the jellyfish is not
    /// defeated.
    /// </summary>
    Vector3 movementVector;

    protected override void EnemyUpdate()
    {
        if (enemyState != EnemyState.STUNNED)
        {
            // Positive when the jellyfish is farther from the target than the camera's
            // half-height, which makes the knockback decay faster the farther out it is.
            float distanceToCamera = Vector2.Distance(transform.position, target.position) - Camera.main.orthographicSize;

            if (enemyState != EnemyState.DEFEATED)
            {
                // Set to zero instead of reduced when the next step would pass zero, so the decay
                // never reverses direction. For example, speed 0.8 at 0.02 s gives a step of
                // 0.016.
                if (movementVector.magnitude <= speed * Time.deltaTime)
                {
                    movementVector = Vector3.zero;
                }
                else
                {
                    movementVector -= movementVector.normalized * speed * Time.deltaTime * (1f + (distanceToCamera >= 0f ? distanceToCamera : 0f));
                }
            }

            // A defeated jellyfish stops homing and keeps its undecayed fling of 30 units per
            // second until it leaves the screen.
            transform.position += (enemyState == EnemyState.DEFEATED ? Vector3.zero : ((target.position - transform.position).normalized * speed * Time.deltaTime))
                + movementVector.normalized * movementVector.magnitude * Time.deltaTime;
        }
    }

    protected override void Init()
    {
        // A Gaussian in [−50, 50], folded by Abs to [0, 50], gives a speed in [0.5, 1.0]. The
        // scale falls in [0.8, 1.2].
        speed = Mathf.Abs(RandomGaussian(-50f, 50f)) / 100f + 0.5f;
        transform.localScale = Vector3.one * (1f + RandomGaussian(-0.2f, 0.2f));
    }

    protected override void onBaseballInteract()
    {
        PlayerInputController.instance.playBouncy(-(Vector3)PlayerInputController.instance.direction.normalized * PlayerInputController.instance.getSpeed() / 10f);
    }
    protected override void onDefuseInteract()
    {
        //nothing
    }
    protected override void onDefuseRelease()
    {
        //nothing
    }
    protected override void onHandInteract()
    {
        PlayerInputController.instance.playOuchie(1.5f);
    }
    protected override void onKnifeInteract()
    {
        //nothing
    }
    protected override void onTongsInteract()
    {
        enemyState = EnemyState.STUNNED;
        // Follows the cursor at the recorded grab offset. STUNNED also suspends the movement in
        // EnemyUpdate.
        transform.position = (Vector3) PlayerInputController.instance.mousePosition + toolRelativeVector;
    }
    protected override void onTongsRelease()
    {
        // Fling strength is the cursor speed divided by 7, along the cursor direction.
        movementVector = (Vector3)PlayerInputController.instance.direction.normalized * PlayerInputController.instance.getSpeed() / 7f;
        if (PlayerInputController.instance.isMaxSpeed())
        {
            enemyState = EnemyState.DEFEATED;
            movementVector = movementVector.normalized *30f;
        }
        else
        {
            enemyState = EnemyState.ATTACKING;
        }
        Debug.Log(enemyState);
    }
}
