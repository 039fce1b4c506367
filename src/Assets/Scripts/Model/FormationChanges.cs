/*
 * Compares two formations and returns the keys that are present in the new formation and absent
 * from the old one, treated as the positions of substituted-in players. Both dictionaries are held
 * by reference.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Model {
    public class FormationChanges:IFormationChanges {
        public Dictionary<string,GridPoint> NewFormation;
        public Dictionary<string,GridPoint> OldFormation;
      
        public FormationChanges(Dictionary<string,GridPoint> newFormation,Dictionary<string,GridPoint> oldFormation){
            NewFormation = newFormation;
            OldFormation = oldFormation;
        }

        public IList<string>GetSubbedInPlayersPositions(){
            List<string>subbedInPos = new List<string>();
            foreach(string pos in NewFormation.Keys){
                // Keys found only in the old formation are ignored.
                if(!OldFormation.ContainsKey(pos)){
                    subbedInPos.Add(pos);
                }
            }
            return subbedInPos;
        }
    }
}
