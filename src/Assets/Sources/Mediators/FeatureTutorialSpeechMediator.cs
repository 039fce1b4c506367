/*
 * Shows a popup that steps through the localization keys in the payload's SpeechList, one per
 * press of the next button, and closes with an Ok result after the last one. OnViewWillAppear must
 * run first: it reads the payload, resets the index, wires the button and shows the first entry.
 * OnViewWillDisappear clears the button's listeners again.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI.FeatureTutorials;

namespace Alsanor.RoadToGlory.Mediators
{
    public class FeatureTutorialSpeechMediator : Strange.Mediators.Mediator<FeatureTutorialSpeechView>
    {
        [Inject] public IFeatureTutorialsModel FeatureTutorialsModel { get; set; }
        
        private FeatureTutorialVO _vo;
        private int _currentTextIndex;
        
        public override Strange.Mediators.MediatorType MediatorType
        {
            get { return Strange.Mediators.MediatorType.Popup; }
        }
        
        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            // The as-cast yields null for any payload that isn't a FeatureTutorialVO, and
            // ShowCurrentSpeech dereferences it at once, so the payload must be one with a
            // non-empty SpeechList.
            _vo = payload as FeatureTutorialVO;
            _currentTextIndex = 0;
            
            view.NextButton.onClick.AddListener(HandleNextClicked);
            
            ShowCurrentSpeech();
        }
        
        private void ShowCurrentSpeech()
        {
            view.MessageLabel.text = localization.GetText(_vo.SpeechList[_currentTextIndex]);
        }

        private void HandleNextClicked()
        {
            // With three entries, clicks move the index to 1 and then 2. The third click reaches
            // 3, which equals Count and closes the popup.
            _currentTextIndex++;

            if (_currentTextIndex >= _vo.SpeechList.Count)
            {
                ViewManager.CloseView(this, null,View.CloseType.Ok);
            }
            else
            {
                ShowCurrentSpeech();
            }
        }

        /// <summary>
        /// An empty override, so a back press takes no action in this mediator.
        /// </summary>
        public override void OnBackButtonClicked()
        {
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            view.NextButton.onClick.RemoveAllListeners();
        }
    }
}
