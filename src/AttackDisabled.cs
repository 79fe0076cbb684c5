/*
 * Behaviour-tree action that clears the shared static EnemyAttackManager.isAttacking flag when
 * executed, logs the new value and succeeds within the same tick.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class AttackDisabled : RAINAction
{
    public AttackDisabled()
    {

    }

    public override void Start(RAIN.Core.AI ai)
    {
        base.Start(ai);

        
    }

    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        // The flag is static, so every AI that uses this action clears the same value;
        // AttackEnabled sets it back to true.
        EnemyAttackManager.isAttacking = false;
        Debug.Log("Collider Disabled " + EnemyAttackManager.isAttacking);
        return ActionResult.SUCCESS;
    }

    public override void Stop(RAIN.Core.AI ai)
    {
        base.Stop(ai);
    }
}
