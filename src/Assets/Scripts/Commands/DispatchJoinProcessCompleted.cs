/*
 * A command whose only effect is dispatching JoinProcessCompletedSignal with no payload, so that
 * its bindings can react to the end of the join process.
 */
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.View;
using UnityEngine;

namespace Alsanor.RoadToGlory.Commands
{
    public class DispatchJoinProcessCompleted : strange.extensions.command.impl.Command
    {
        [Inject]
        public JoinProcessCompletedSignal JoinProcessCompletedSignal
        {
            get;
            set;
        }


        public override void Execute()
        {
            JoinProcessCompletedSignal.Dispatch();
        }
    }
}
