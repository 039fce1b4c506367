/*
 * Schedules callbacks per MatchSchedule, after a delay in seconds, or on a UnityCallbackType, and
 * also starts coroutines. Only the delay-only overload returns its ITickable, which is the type
 * RemoveReminder accepts.
 */
using Alsanor.RoadToGlory.Models;
using System;
using System.Collections;

namespace Alsanor.RoadToGlory.Util
{
    public interface IReminderUtil
    {
        void SetReminder(MatchSchedule matchSchedule, Action<ITickable> callback);
        void SetReminder(float inSeconds, MatchSchedule matchSchedule, Action<ITickable> callback);
        ITickable SetReminder(float inSeconds, Action<ITickable> callback);
        void SetReminder(UnityCallbackType unityCallbackType, Action callback);
        void StartCoroutine(IEnumerator coroutine);
        void RemoveReminder(ITickable reminder);
    }
}
