/*
 * Behaviour-tree action that sets the shared static EnemyAttackManager.isAttacking flag to true
 * when executed, logs it and succeeds at once.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class AttackEnabled : RAINAction
{
    public AttackEnabled()
    {

    }

    public override void Start(RAIN.Core.AI ai)
    {
        base.Start(ai);
    }

    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        // The flag is static and shared by all agents, not held per AI.
        EnemyAttackManager.isAttacking = true;
        Debug.Log("Collider active " + EnemyAttackManager.isAttacking);
        return ActionResult.SUCCESS;
    }

    public override void Stop(RAIN.Core.AI ai)
    {
        base.Stop(ai);
    }
}
