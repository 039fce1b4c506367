/*
 * Startup command that asks the injected local storage to apply the persisted game state when
 * executed.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
    public class ApplyPersistedGamestate : Command
    {
        [Inject] public ILocalStorage GameStateStorage { get; set; }

        public override void Execute()
        {
            GameStateStorage.ApplyPersistedGamestate();
        }
    }
}
