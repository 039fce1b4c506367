/*
 * Stores AgeConfig entries and looks up the entry for a given age.
 */
namespace Alsanor.RoadToGlory.Models
{
    public interface IAgeModel {
        void AddConfig(AgeConfig config);

        AgeConfig GetConfigForAge(int age);
    }
}
