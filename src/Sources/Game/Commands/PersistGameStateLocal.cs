/*
 * Saves the current game state to local storage by delegating to the injected storage's
 * PersistGamestate method.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.LocalStorage;

namespace Alsanor.RoadToGlory.Commands
{
    public class PersistGameStateLocal : Command
    {
        [Inject]
        public ILocalStorage LocalGamstateStorage {get;set;}

        public override void Execute()
        {
            LocalGamstateStorage.PersistGamestate();
        }
    }
}
