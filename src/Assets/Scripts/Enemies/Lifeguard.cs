/*
 * The lifeguard swims straight at the target at a fixed speed, and any tool used on it ends the
 * stage with the ending text for that tool.
 */
using UnityEngine;

public class Lifeguard : Enemy
{
    protected override void EnemyUpdate()
    {
        transform.position += (target.position - transform.position).normalized * speed * Time.deltaTime;
    }

    protected override void Init()
    {
        speed = 2f;
        // Faces the target once at spawn. Later movement does not rotate it.
        transform.up = target.position - transform.position;
    }

    protected override void onBaseballInteract()
    {
        // Runs on any held frame of the bat over the lifeguard, regardless of swing speed.
        StageController.instance.StageDefeat(PlayerInputController.instance.currentTool);
    }

    protected override void onDefuseInteract()
    {
        StageController.instance.StageDefeat(PlayerInputController.instance.currentTool);
    }
    protected override void onDefuseRelease()
    {
        //nothing
    }
    protected override void onHandInteract()
    {
        StageController.instance.StageDefeat(PlayerInputController.instance.currentTool);
    }
    protected override void onKnifeInteract()
    {
        StageController.instance.StageDefeat(PlayerInputController.instance.currentTool);
    }
    protected override void onTongsInteract()
    {
        StageController.instance.StageDefeat(PlayerInputController.instance.currentTool);
    }
    /// <summary>
    /// Releases do nothing because the matching hold has already ended the stage.
    /// </summary>
    protected override void onTongsRelease()
    {
        //nothing
    }
}
