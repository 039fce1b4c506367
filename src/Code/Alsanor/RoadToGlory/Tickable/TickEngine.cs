/*
 * Runs tickables on Unity coroutines, with one list per tick length. Each list is ticked by a
 * single loop started through Job.make. The static set of running lists keeps a list from getting
 * a second loop. A loop ends once its list is empty, and the next add starts a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.Tickable
{
	public class TickEngine : ITickEngine
	{
		readonly Dictionary<float, List<ITickable>> _tickables = new Dictionary<float, List<ITickable>> ();
		readonly WaitForEndOfFrame _waitForEndOfFrame = new WaitForEndOfFrame ();
		static readonly HashSet<IList<ITickable>> _runningTickLists = new HashSet<IList<ITickable>> ();

		public void Add ( ITickable tickable, float tickLength = 0, bool firstTickRightAtStart = false )
		{
			// This lookup creates an empty list for a new tick length even when nothing gets
			// added.
			List<ITickable> tickables = this.GetTickablesForTime (tickLength);

			if ( !tickables.Contains ( tickable ) )
			{
				Job.make (AddToTickables ( tickable, tickLength, firstTickRightAtStart ));
			}
		}

		IEnumerator AddToTickables ( ITickable tickable, float tickLength, bool firstTickRightAtStart )
		{
			var tickables = this.GetTickablesForTime (tickLength);

			// The tickable gets an immediate zero tick. It then waits for the end of the frame
			// before joining a list that is already populated.
			if ( firstTickRightAtStart )
			{
				tickable.Tick ( 0, 0 );
				if ( tickables.Count > 0 )
				{
					yield return _waitForEndOfFrame;
				}
			}
			
			tickables.Add ( tickable );
		
			// HashSet.Add returns false when the list already has a running loop, so no second
			// loop starts.
			if ( _runningTickLists.Add ( tickables ) )
			{
				Job.make (TickWithDuration (tickables, tickLength));
			}
		}

		public void RemoveAll ( ITickable tickable)
		{
			foreach (var tickableList in _tickables)
			{
				if ( tickableList.Value.Contains (tickable))
				{
					tickableList.Value.Remove ( tickable );
				}
			}
		}

		public void Remove ( ITickable tickable)
		{
			foreach (var tickableList in _tickables)
			{
				if ( tickableList.Value.Contains (tickable))
				{
					tickableList.Value.Remove ( tickable );
				}
			}
		}

		static IEnumerator TickWithDuration ( IList<ITickable> tickables , float tickLength )
		{
			while ( tickables.Count > 0 )
			{
				// A tick length of 0 yields null, which ticks every frame. For example, 0.5 waits
				// half a second between rounds.
				yield return  tickLength == 0 ? null : new WaitForSeconds ( tickLength );
				for ( int i = 0; i < tickables.Count; i++ )
				{
					tickables[i].Tick ( Time.deltaTime , tickLength );
				}
			}
			_runningTickLists.Remove ( tickables );
		}

		List<ITickable> GetTickablesForTime ( float time )
		{
			// Keys are exact float values, so 0.5 and 0.50001 get separate lists and separate
			// loops.
			if ( !_tickables.ContainsKey (time ) )
			{
				_tickables.Add (time, new List<ITickable>());
			}
			return _tickables [time];
		}

	}
}
