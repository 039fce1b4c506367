/*
 * Shows six skill ratings for a player, each as a localized label next to its numeric level. The
 * two public methods touch separate sets of fields and share no state, so they can be called in
 * either order and repeated, for example after a language change or when another player is
 * selected.
 */
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Teams;
using TMPro;
using UnityEngine;

public class PlayerStatsElement : MonoBehaviour
{
	/// <summary>
	/// Value fields: each receives the level of one skill from UpdateWithPlayeData. All must be
	/// assigned in the inspector, because the methods do not check for null.
	/// </summary>
	[Header("levels")]
	[SerializeField]
	private TextMeshProUGUI shootingLevel;

	[SerializeField]
	private TextMeshProUGUI passingLevel;

	[SerializeField]
	private TextMeshProUGUI controlLevel;

	[SerializeField]
	private TextMeshProUGUI blockingLevel;

	[SerializeField]
	private TextMeshProUGUI interceptLevel;

	[SerializeField]
	private TextMeshProUGUI tacklingLevel;

	/// <summary>
	/// Name fields, filled only by UpdateLocalization. They are paired with the level fields above
	/// by skill.
	/// </summary>
	[SerializeField]
	[Header("labels")]
	private TextMeshProUGUI shooting;

	[SerializeField]
	private TextMeshProUGUI passing;

	[SerializeField]
	private TextMeshProUGUI ballControl;

	[SerializeField]
	private TextMeshProUGUI blocking;

	[SerializeField]
	private TextMeshProUGUI intercept;

	[SerializeField]
	private TextMeshProUGUI tackle;

	/// <summary>
	/// Looks up each label by its own key. The ball control label uses "ball_control", and the
	/// intercept label uses "intercepting".
	/// </summary>
	public void UpdateLocalization(ILocalizationService localization)
	{
		shooting.text = localization.GetText("shooting");
		passing.text = localization.GetText("passing");
		ballControl.text = localization.GetText("ball_control");
		blocking.text = localization.GetText("blocking");
		intercept.text = localization.GetText("intercepting");
		tackle.text = localization.GetText("tackling");
	}

	/// <summary>
	/// The shooting row shows playerData.scoring, while each other row reads the skill with its
	/// matching name. Every level is shown with int-style ToString and no extra formatting.
	/// </summary>
	public void UpdateWithPlayeData(TeamPlayerData playerData)
	{
		shootingLevel.text = playerData.scoring.level.ToString();
		passingLevel.text = playerData.passing.level.ToString();
		controlLevel.text = playerData.control.level.ToString();
		blockingLevel.text = playerData.blocking.level.ToString();
		interceptLevel.text = playerData.intercepting.level.ToString();
		tacklingLevel.text = playerData.tackling.level.ToString();
	}
}
