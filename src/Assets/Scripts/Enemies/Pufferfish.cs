/*
 * Pufferfish drift toward the target and are knocked back by bat swings. A swing at maximum speed
 * sends one flying as defeated. Tongs hold a pufferfish under reduced cursor sensitivity and let
 * it go without a fling.
 */
using UnityEngine;

public class Pufferfish : Enemy
{
    Vector3 movementVector = Vector3.zero;

    /// <summary>
    /// True when the next bat contact may apply an impulse. It is cleared after one impulse and
    /// restored only once the cursor is off the fish, so a held swing dragged across it counts
    /// once.
    /// </summary>
    bool newSwing;

    protected override void Init()
    {
        speed = Mathf.Abs(RandomGaussian(-50f, 50f)) / 100f + 0.5f;
        transform.localScale = Vector3.one * (1f + RandomGaussian(-0.2f, 0.2f));
        // Init runs after Start caches a Collider2D, so this replacement is the collider that
        // Enemy.Update tests against the cursor.
        collider = GetComponent<CircleCollider2D>();
        movementVector = Vector3.zero;
        newSwing = true;
    }

    protected override void EnemyUpdate()
    {
       
        if (enemyState != EnemyState.STUNNED)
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
        }

        // Runs even while the fish is stunned, so moving the cursor off the fish re-arms the bat.
        if (!isInteractable)
        {
            newSwing = true;
        }
    }

    protected override void onHandInteract()
    {
        PlayerInputController.instance.playOuchie(1f);
    }

    protected override void onBaseballInteract()
    {
        // Swings slower than a cursor speed of 1 are ignored.
        if (newSwing && PlayerInputController.instance.getSpeed() > 1f)
        {
            // Adds to any remaining knockback instead of replacing it, so quick repeat hits stack.
            movementVector += (Vector3)PlayerInputController.instance.direction.normalized * PlayerInputController.instance.getSpeed() / 7f;
            
            if (PlayerInputController.instance.isMaxSpeed())
            {
                enemyState = EnemyState.DEFEATED;
                // Replaces the accumulated knockback with a fixed 30 units per second, which the
                // movement code no longer decays once the fish is defeated.
                movementVector = movementVector.normalized * 30f;

            }
            newSwing = false;
        }
    }

    protected override void onTongsInteract()
    {
        enemyState = EnemyState.STUNNED;
        transform.position = (Vector3)PlayerInputController.instance.mousePosition + toolRelativeVector;
        // Dragging uses 0.3 sensitivity. Release restores 1 but applies no fling.
        PlayerInputController.instance.sensitivityModifier = 0.3f;
    }

    protected override void onTongsRelease()
    {
        enemyState = EnemyState.ATTACKING;
        PlayerInputController.instance.sensitivityModifier = 1f;
    }
    protected override void onDefuseInteract()
    {
        //nothing
    }
    protected override void onDefuseRelease()
    {
        //nothing
    }
    protected override void onKnifeInteract()
    {
        //nothing
    }
}
