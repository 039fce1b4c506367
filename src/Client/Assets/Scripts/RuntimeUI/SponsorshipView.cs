/*
 * Exposes the sponsor category scroll list, assigned in the Unity inspector, to this view's
 * mediator.
 */
namespace Alsanor.RoadToGlory.UI
{
	using RoadToGlory.Mediators;
	using UnityEngine;
	using UnityEngine.UI;

	public class SponsorshipView : MediatorView
	{
		[Header("Sponsors")]
		public ScrollRect SponsorCategoryList;
	}
}
