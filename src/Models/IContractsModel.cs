/*
 * Stores and returns a Contract under each CompetitionType key.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface IContractsModel 
    {
        void AddContractForType(CompetitionType type, Contract contract);
        Contract GetContractForType(CompetitionType type);
    }
}
