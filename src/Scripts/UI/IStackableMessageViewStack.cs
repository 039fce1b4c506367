/*
 * Declares a message stack shown against a target RectTransform with an integer speed coefficient,
 * plus a settable AllShown callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public interface IStackableMessageViewStack
    {
        /// <summary>
        /// Call when all views disappear
        /// </summary>
        Action AllShown { get; set; }

        void ShowMessages(RectTransform targetTransform, List<StackableMessageData> commentaries, int speedCoefficient);
    }
}
