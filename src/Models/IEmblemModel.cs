/*
 * Emblem catalogue that lists emblem data, resolves sprites by id, and returns the user's own
 * emblem.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.Models
{
    public interface IEmblemDataModel
    {
        List<EmblemData> EmblemsData { get; }
        Sprite GetEmblem(int id);
        EmblemData GetEmblemData(int id);
        Sprite GetUserEmblem();
    }
}
