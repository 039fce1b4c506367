/*
 * Describes one task with its reward, feature locks, text keys and progress flags, plus checks for
 * whether intro or outro text keys are set.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;


namespace Alsanor.RoadToGlory.Ftue
{
	public class Task
	{
		public int TaskNumber { get; set; }

		public TaskType Type { get; set; }

		public List<TaskLockType> FeatureLocks { get; set; }

		public string Description { get; set; }

		public string IntroDescriptionKey { get; set; }

		public string OutroDescriptionKey { get; set; }

		public EconomyType RewardType { get; set; }

		public int RewardAmount { get; set; }

		public bool Resolved { get; set; }

		public bool Shown { get; set; }

		public bool Claimed { get; set; }

		public bool IsMatchTask { get; set; }

		public bool IsBlockingMatch { get; set; }
		
		public string MenuNotification { get; set; }

		/// <summary>
		/// Leaves out the locks, text keys, Shown and match flags; the value shown as taskID is the
		/// Type.
		/// </summary>
		public override string ToString ()
		{
			return string.Format ("[TaskVO: TaskNumber={0}, taskID={1}, taskDescription={2}, rewardType={3}, rewardAmount={4}, isResolved={5}, claimed={6}]",
				TaskNumber, 
				Type,
				Description, 
				RewardType, 
				RewardAmount, 
				Resolved, 
				Claimed);
		}

		/// <summary>
		/// A null key and an empty key both count as having no outro text.
		/// </summary>
		public bool HasOutroDescription()
		{
			return !string.IsNullOrEmpty(this.OutroDescriptionKey);
		}

		public bool HasIntroDescription()
		{
			return !string.IsNullOrEmpty(this.IntroDescriptionKey);
		}
	}
}
