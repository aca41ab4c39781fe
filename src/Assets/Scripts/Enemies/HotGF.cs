/*
 * Trigger zone: any enemy entering it ends the stage with that enemy type's text.
 */
using UnityEngine;

public class HotGF : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.GetComponent<Enemy>() != null)
        {
            StageController.instance.StageDefeat(col.GetComponent<Enemy>().parentStageWave.enemyType);
            Destroy(col.gameObject);
        }
    }
}
