/*
 * Base behaviour shared by all enemies. Each frame it reads the shared PlayerInputController to
 * decide which tool callback the subclass gets, then runs the subclass's own movement through
 * EnemyUpdate. Start caches components before calling Init, so a subclass can replace the cached
 * collider there. Tongs and defuse claim an enemy through the controller's single
 * currentToolTarget when the button is pressed, and that claim routes the hold and release
 * callbacks to that one enemy until the button comes up.
 */
using UnityEngine;

public enum EnemyState
{
    ATTACKING,
    STUNNED,
    DEFEATED
}
public enum EnemyType
{ 
    SHARK,
    PUFFERFISH,
    JELLYFISH,
    MINE,
    LIFEGUARD
}
public abstract class Enemy : MonoBehaviour
{
    public Transform target;
    protected SpriteRenderer renderer;
    /// <summary>
    /// Wave that spawned this enemy. OnDestroy and the girlfriend trigger both read it, so it has
    /// to be set before the enemy can be destroyed or touch that trigger.
    /// </summary>
    internal StageWave parentStageWave;

    protected Collider2D collider;

    protected EnemyState enemyState;
    protected bool isInteractable;
    public float speed = 1f;

    /// <summary>
    /// Offset from the cursor to the enemy, recorded when a tongs or defuse grab starts, so that a
    /// dragged enemy keeps the grabbed point under the cursor.
    /// </summary>
    protected Vector3 toolRelativeVector;

    protected abstract void Init();

    protected abstract void onHandInteract();

    protected abstract void onBaseballInteract();

    protected abstract void onTongsInteract();
    protected abstract void onTongsRelease();
    protected abstract void onDefuseInteract();
    protected abstract void onDefuseRelease();
    protected abstract void onKnifeInteract();
    protected abstract void EnemyUpdate();
    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();
        enemyState = EnemyState.ATTACKING;
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, no input, movement or off-screen cleanup happens.
        if (StageController.instance.stageState == StageController.StageState.PAUSE)
            return;
        isInteractable = PlayerInputController.instance.toolIsEnabled && collider.bounds.Contains(PlayerInputController.instance.mousePosition);
        if (isInteractable && enemyState != EnemyState.DEFEATED)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if(PlayerInputController.instance.currentTool == ToolType.HAND)
                {
                    onHandInteract();
                }
                if(PlayerInputController.instance.currentTool == ToolType.TONGS 
                    || PlayerInputController.instance.currentTool == ToolType.DEFUSE)
                {
                    // Only the first enemy clicked claims the tool. Any other enemy under the
                    // cursor is ignored until a release clears the target.
                    if(PlayerInputController.instance.currentToolTarget == null)
                    {
                        PlayerInputController.instance.currentToolTarget = transform;
                        toolRelativeVector = transform.position - (Vector3)PlayerInputController.instance.mousePosition;
                    }
                }
                if(PlayerInputController.instance.currentTool == ToolType.KNIFE)
                {
                    onKnifeInteract();
                }
            }
            // The bat acts on every frame the button is held over the enemy, so a subclass that
            // wants one hit per swing must debounce it itself.
            if (Input.GetMouseButton(0))
            {
                if(PlayerInputController.instance.currentTool == ToolType.BASEBALL)
                {
                    onBaseballInteract();
                }
                if(PlayerInputController.instance.currentTool == ToolType.DEFUSE
                    && PlayerInputController.instance.currentToolTarget == transform)
                {
                    onDefuseInteract();
                }
                
            }
            
        }
        // Checked outside the interactable block so that a grabbed enemy keeps following the
        // cursor after it leaves the collider or after the tool is disabled.
        if(Input.GetMouseButton(0) && PlayerInputController.instance.currentTool == ToolType.TONGS
            && PlayerInputController.instance.currentToolTarget == transform)
        {
            onTongsInteract();
        }
        // Also outside that block, so the claim is always cleared on mouse-up, even if the tool
        // was disabled during the grab.
        if (Input.GetMouseButtonUp(0)
            && PlayerInputController.instance.currentToolTarget == transform)
        {
            if(PlayerInputController.instance.currentTool == ToolType.TONGS)
            {
                onTongsRelease();
            }
            if (PlayerInputController.instance.currentTool == ToolType.DEFUSE)
            {
                onDefuseRelease();
            }
            PlayerInputController.instance.currentToolTarget = null;
        }
        EnemyUpdate();
        
        // Defeated enemies keep moving and are removed once no camera renders them.
        if (!renderer.isVisible && enemyState == EnemyState.DEFEATED)
            Destroy(gameObject);
    }

    protected void OnDestroy()
    {
        // Destroy calls from anywhere, including destroyAllEnemies and the trigger zone, report
        // the removal to the spawner here.
        EnemySpawnController.instance.removeEnemy(parentStageWave);   
    }

    /// <summary>
    /// Marsaglia polar method: it rejects points outside the unit circle, and u·√(−2 ln S / S) is
    /// then a standard normal sample. The mean is the midpoint and sigma is a sixth of the range,
    /// so ±3σ spans the range, and the clamp catches outliers. For example, (−0.2, 0.2) gives mean
    /// 0 and sigma ≈ 0.067.
    /// </summary>
    public float RandomGaussian(float minValue=0f, float maxValue=1f)
    {
        float u, v, S;

        do
        {
            u = 2.0f * Random.value - 1.0f;
            v = 2.0f * Random.value - 1.0f;
            S = u * u + v * v;
        }
        while (S >= 1.0f);

        float fac = u * Mathf.Sqrt(-2.0f * Mathf.Log(S) / S);
        float mean = (minValue + maxValue) / 2f;
        float sigma = (maxValue - mean) / 3f;
        return Mathf.Clamp(fac * sigma + mean, minValue, maxValue);
    }
}
