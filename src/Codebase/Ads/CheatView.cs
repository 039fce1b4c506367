using TMPro;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.Cheating
{
	public class CheatView : MediatorView
	{
		public Button AddTokensButton;
		public Button AddPracticeMatchButton;
		public Button CloseButton;
		public InputField TokenInput;
		public Button SkipTutorialButton;
		public Button SkipTaskButton;
		public InputField LoginInput;
		public Button LoginButton;
		public Button AddUpcomingCupMatch;
		public Button AddWonCupMatch;
		public Button AddLostCupMatch;
		public Button UnlockCupButton;
		public Button RemoveAppRatingRequirements;
		public Button PromoteLeagueLevelButton;
		public Button DontPromoteLeagueLevelButton;
		public InputField SetLeagueLevelInput;
		public Button SetLeagueLevelButton;
		public TextMeshProUGUI CurrentLeagueLevelLabel;

		public void OnValidate()
		{
		}
	}
}
