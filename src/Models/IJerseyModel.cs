/*
 * Jersey catalogue holding a JerseyData record per jersey, with sprite lookups by id, for the
 * user, or from a string seed, each in normal or large size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.Models
{
    public struct JerseyData
    {
        public int Id;
        public string SpriteName;
        public string Name;
    }

    public interface IJerseyModel
    {
        List<JerseyData> JerseysData { get; }
        JerseyData GetJerseyData(int id);
        Sprite GetJersey(int id, bool large=false);
        Sprite GetUserJersey(bool large=false);
        Sprite GetRandomJersey(string seed, bool large = false);
    }
}
