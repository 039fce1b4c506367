using System;
using System.Collections;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tickable;
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public class ReminderUtil : IReminderUtil
    {
        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public void SetReminder(MatchSchedule matchSchedule, Action<ITickable> callback)
        {
            var seconds = (float)(matchSchedule.matchDate - TimeUtil.CurrentTime).TotalSeconds;
            SetReminder(Math.Max(0f, seconds), callback);
        }

        public void SetReminder(float inSeconds, MatchSchedule matchSchedule, Action<ITickable> callback)
        {
            SetReminder(inSeconds, callback);
        }

        public ITickable SetReminder(float inSeconds, Action<ITickable> callback)
        {
            var reminder = new Reminder(this, inSeconds, callback);
            TickEngine.Add(reminder);
            return reminder;
        }

        public void SetReminder(UnityCallbackType unityCallbackType, Action callback)
        {
            Job.make(AtEndOfFrame(callback));
        }

        public void StartCoroutine(IEnumerator coroutine)
        {
            Job.make(coroutine);
        }

        public void RemoveReminder(ITickable reminder)
        {
            if (reminder != null)
            {
                TickEngine.Remove(reminder);
            }
        }

        private static IEnumerator AtEndOfFrame(Action callback)
        {
            yield return new WaitForEndOfFrame();
            callback();
        }

        private class Reminder : ITickable
        {
            private readonly ReminderUtil _owner;
            private readonly Action<ITickable> _callback;
            private float _remaining;

            public Reminder(ReminderUtil owner, float inSeconds, Action<ITickable> callback)
            {
                _owner = owner;
                _remaining = inSeconds;
                _callback = callback;
            }

            public void Tick(float delta, float totalDuration)
            {
                _remaining -= delta;
                if (_remaining <= 0f)
                {
                    _owner.RemoveReminder(this);
                    _callback(this);
                }
            }
        }
    }
}
