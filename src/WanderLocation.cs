/*
 * Behaviour-tree action that picks a random nearby point on a navigation graph and stores it in
 * working memory under varMoveTo, failing when no such point is found.
 */
using UnityEngine;
using System.Collections.Generic;
using RAIN.Action;
using RAIN.Core;

using RAIN.Navigation;
using RAIN.Navigation.Graph;


[RAINAction]
public class WanderLocation : RAINAction
{
    public WanderLocation()
    {
       
    }

    public override void Start(RAIN.Core.AI ai)
    {
        base.Start(ai);    
    }

    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        UnityEngine.Vector3 moveTarget = Vector3.zero;
        List<RAINNavigationGraph> graphResult = new List<RAINNavigationGraph>();

        int tries = 0;

        // Make sure the point we will Path to is actually moveable; after 100 tries without one the
        // action fails rather than hang where no graph is near.
        do
        {
            // Each axis offset is at most 3 units and the height is kept, so for example offsets
            // (1, 1) give a distance of about 1.41, which is below 2 and rejected.
            moveTarget = new Vector3(ai.Kinematic.Position.x + Random.Range(-3f, 3f), ai.Kinematic.Position.y, ai.Kinematic.Position.z + Random.Range(-3f, 3f));
            graphResult = NavigationManager.Instance.GraphsForPoints(ai.Kinematic.Position, moveTarget, ai.Motor.StepUpHeight, NavigationManager.GraphType.Unified, ((BasicNavigator)ai.Navigator).GraphTags);
        } while ((UnityEngine.Vector3.Distance(ai.Kinematic.Position, moveTarget) < 2 || graphResult.Count == 0) && ++tries < 100);

        // tries reaches 100 only if all 100 candidates fail, because an accepted point ends the
        // loop before ++tries is evaluated.
        if (tries == 100)
            return ActionResult.FAILURE;

        ai.WorkingMemory.SetItem<UnityEngine.Vector3>("varMoveTo", moveTarget);

        return ActionResult.SUCCESS;
    }

    public override void Stop(RAIN.Core.AI ai)
    {
        base.Stop(ai);
    }
}
