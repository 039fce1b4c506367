/*
 * Maps each competition type to a contract holding a cooldown; AddContractForType overwrites any
 * earlier entry for that type.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public struct Contract {
        public int coolDown { get; set; }
    }

    public class ContractsModel : IContractsModel {

        private Dictionary<CompetitionType, Contract> contracts = new Dictionary<CompetitionType, Contract>();

        public void AddContractForType(CompetitionType type, Contract contract) {
            contracts[type] = contract;
        }

        public Contract GetContractForType (CompetitionType type) {
            if (contracts.ContainsKey(type)) {
                return contracts[type];
            }
            // Unknown types get a default contract whose coolDown is 0.
            return default(Contract);
        }
    }
}
