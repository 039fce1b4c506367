/*
 * Holds the formation shown on screen as a map from player ID to grid point and raises
 * OnFormationChange after each edit. SetViewFormation and CopyViewFormation deep-copy every
 * GridPoint, so callers and this model never share point instances through them.
 * UpdatePlayerPosition and SubstitutePlayer edit the held map in place. SetViewFormation must run
 * before the edit methods, because they read viewFormation.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Teams {
    public class FormationViewModel:IFormationViewModel {
        
        public event System.Action OnFormationChange;

        public Dictionary<string,GridPoint> viewFormation{get;private set;}

        public void SetViewFormation(Dictionary<string,GridPoint> formation){
            viewFormation = CopyFormation(formation);
            DispatchChanges();
        }

        public Dictionary<string,GridPoint> CopyViewFormation(){
            return CopyFormation(viewFormation);
        }

        private Dictionary<string,GridPoint> CopyFormation(Dictionary<string,GridPoint> formation){
            Dictionary<string,GridPoint>copiedFormation = new Dictionary<string, GridPoint>();
            foreach(var keyPair in formation){
                copiedFormation.Add(keyPair.Key,new GridPoint(keyPair.Value));
            }
            return copiedFormation;
        }

        public bool UpdatePlayerPosition(GridPoint position,string playerID){
            bool success = false;
            if(viewFormation.ContainsKey(playerID)){
                // GridPoint has no != operator, so this compares references. A new instance with
                // equal coordinates still counts as a change, and it is stored as given, not
                // copied.
                if(viewFormation[playerID] != position){
                    viewFormation[playerID] = position;
                    success = true;
                    DispatchChanges();
                }
            }
            return success;
        }
        
        public void SubstitutePlayer(string currentId,string substitueID){
            if(viewFormation.ContainsKey(currentId)){
                GridPoint replaceMentPoint = viewFormation[currentId];
                viewFormation.Remove(currentId);
                // Dictionary.Add throws if the substitute ID is already in the formation, after
                // the current player has been removed.
                viewFormation.Add(substitueID,replaceMentPoint);
                DispatchChanges();
            }
        }

        private void DispatchChanges(){
            if(OnFormationChange != null){
                OnFormationChange();
            }
        }

    }
}
