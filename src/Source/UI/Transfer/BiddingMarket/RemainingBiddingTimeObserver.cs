/*
 * Implements IRemainingBiddingTimeObserver and declares no members of its own.
 */
using UnityEngine;

namespace Assets.Sources.UI.Transfer
{
	public class RemainingBiddingTimeObserver : IRemainingBiddingTimeObserver
	{
	}
}
