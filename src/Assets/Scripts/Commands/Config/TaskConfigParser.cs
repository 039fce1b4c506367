/*
 * Parses the "tasks" section into Task objects, numbers them in the order the JSON dictionary
 * yields them, and passes the list to the task manager in one call. Any failure while reading a
 * task is rethrown as InvalidJsonException, so a single malformed task aborts the whole parse
 * before AddTasks runs.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class TaskConfigParser : IConfigParser, ITaskConfigParser
    {
        [Inject]
        public ITaskManager TaskManager
        {
            get;
            set;
        }


        public void Parse(LitJson.JsonData json)
        {
            var taskNumber = 0;

            var tasks = new List<Task>();
            foreach (var keyValue in json.AsDictionary)
            {
                var taskData = ParseTask(keyValue);

                if (taskData == null)
                    continue;

                // Pre-increment numbers tasks from 1; three tasks get 1, 2 and 3.
                taskData.TaskNumber = ++taskNumber;
                tasks.Add(taskData);
            }
            TaskManager.AddTasks(tasks);
        }


        public string JsonKey()
        {
            return "tasks";
        }


        private Task ParseTask(KeyValuePair<string, LitJson.JsonData> kvp)
        {
            var taskData = kvp.Value;
            var task = new Task();

            try
            {
                // The JSON key must name a TaskType member, or Enum.Parse throws into the catch
                // below.
                var type = (TaskType) Enum.Parse(typeof(TaskType), kvp.Key);
                var dictionary = taskData.AsDictionary;
                task.Type = type;
                // Description, reward type, reward amount and block_match are read without a
                // ContainsKey check, unlike the optional keys guarded below.
                task.Description = taskData.ParseString("task_descr");
                task.RewardType = taskData.ParseEnum<EconomyType>("reward_type");
                task.RewardAmount = taskData.ParseInt32("reward_amount");
                if (dictionary.ContainsKey("outro_text"))
                {
                    task.OutroDescriptionKey = taskData.ParseString("outro_text");    
                }
                if (dictionary.ContainsKey("introduction_texts"))
                {
                    task.IntroDescriptionKey = taskData.ParseString("introduction_texts");    
                }
                // Match tasks are recognised by "win_match" appearing in the key, not by a JSON
                // field.
                task.IsMatchTask = kvp.Key.Contains("win_match");
                task.IsBlockingMatch = taskData.ParseBool("block_match");
                if (dictionary.ContainsKey("lock_features"))
                {
                    task.FeatureLocks = ParseFeatureLocks(taskData["lock_features"]);
                }
                else
                {
                    // An empty list when the key is absent means FeatureLocks is never left null.
                    task.FeatureLocks = new List<TaskLockType>();
                }
                if (dictionary.ContainsKey("menu_notification"))
                {
                    task.MenuNotification  = taskData.ParseString("menu_notification");
                }
                else
                {
                    // A fixed fallback text is used when the JSON has no menu notification.
                    task.MenuNotification = "menu notification placeholder";
                }
            }
            catch (Exception fail)
            {
                // The original exception's text is folded into the message.
                throw new InvalidJsonException("unexpected json state, " + fail);
            }

            return task;
        }


        /// <summary>
        /// Expects a JSON array of strings, each naming a TaskLockType; an unknown name throws, and
        /// ParseTask's catch wraps it.
        /// </summary>
        private List<TaskLockType> ParseFeatureLocks(LitJson.JsonData lockData)
        {
            var lockList = new List<TaskLockType>();
            foreach (var lockString in lockData.AsArray)
            {
                Console.WriteLine("parse "+ lockString);
                var taskLock = (TaskLockType)Enum.Parse(typeof(TaskLockType), lockString.ToString());
                lockList.Add(taskLock);
            }
            return lockList;
        }
    }
}
