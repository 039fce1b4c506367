using LitJson;

namespace Alsanor.RoadToGlory.LocalStorage
{
    public interface ILocalStorage
    {
        void PersistGamestate();

        void PersistJson(JsonData json, string path);

        JsonData LoadJson(string path);

        void ApplyPersistedGamestate();

        bool Exists(string path);
    }
}
