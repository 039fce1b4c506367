/*
 * Lets the player choose a team name: a validator checks a candidate name against ordered rules,
 * and a popup mediator drives the screen that uses it. On appearing, the popup fills the input
 * with the current user name and shows two introduction messages, each waiting for a click. After
 * that it shows the name entry panel. A per-frame coroutine switches into edit mode once the input
 * field gains focus. Submitting validates the name again, reports the attempt and, if the name is
 * valid, stores it and persists the game state.
 */
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.LocalStorage;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.Strange.Mediators;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI.Ftue.SubmitName
{
    /// <summary>
    /// Outcome of one validation, where validity depends only on whether a warning text was set.
    /// </summary>
    public struct ValidationResult
    {
        public bool NameIsValid
        {
            get { return string.IsNullOrEmpty(WarningMessage); }
        }

        public ValidationFailedReason Reason;
        public string WarningMessage;
    }

    public class TeamNameValidator : ITeamNameValidator
    {
        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        /// <summary>
        /// Checks run in a fixed order and only the first failing rule is reported, so a
        /// 3-character name with a double space reports the spacing error rather than the length
        /// error. If every check passes, the result keeps a null warning and its default Reason.
        /// </summary>
        public ValidationResult ValidateTeamName(string teamName)
        {
            ValidationResult result = new ValidationResult();

            // Any run of two or more consecutive spaces fails, wherever it appears; "Red  Lions"
            // fails here, while "Red Lions" passes.
            if (CheckRegexMatch(teamName, "[ ]{2,}"))
            {
                result.WarningMessage = LocalizationService.GetText("name_input_error_spaces");
                result.Reason = ValidationFailedReason.ValidationFailedErrorSpaces;
            }
            else if (!teamName.All(c => IsLetterDigitSomeSpecialCharacter(c)))
            {
                result.WarningMessage = LocalizationService.GetText("name_input_error_special");
                result.Reason = ValidationFailedReason.ValidationFailedErrorSpecial;
            }
            else if (teamName.Length < 4)
            {
                result.WarningMessage = LocalizationService.GetText("name_input_error_min_chars");
                result.Reason = ValidationFailedReason.ValidationFailedBelowMinChars;
            }
            else if (teamName.Length > 15)
            {
                result.WarningMessage = LocalizationService.GetText("name_input_error_max_chars");
                result.Reason = ValidationFailedReason.ValidationFailedAboveMaxChars;
            }

            return result;
        }

        /// <summary>
        /// Builds a new Regex on every call, and the character check calls it once per character.
        /// </summary>
        private bool CheckRegexMatch(string val, string regEx)
        {
            Regex re = new Regex(regEx);
            Match fieldMatch = re.Match(val);
            return fieldMatch.Success;
        }

        /// <summary>
        /// Allows letters, digits, any whitespace (not only spaces) and the four punctuation marks
        /// apostrophe, comma, period and hyphen.
        /// </summary>
        private bool IsLetterDigitSomeSpecialCharacter(char c)
        {
            return char.IsLetterOrDigit(c) || char.IsWhiteSpace(c) || CheckRegexMatch(c.ToString(), "[',.-]");
        }
    }

    public class ModalSubmitTeamNameMediator : Mediator<ModalSubmitTeamName>
    {
        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ILocalStorage Storage { get; set; }

        [Inject]
        public ITeamNameValidator TeamNameValidator { get; set; }

        [Inject]
        public IReminderUtil ReminderUtil { get; set; }

        [Inject]
        public TeamNameChangedSignal TeamNameChangedSignal { get; set; }

        [Inject]
        public TriedTeamNameChangeSignal TriedTeamNameChangeSignal { get; set; }

        [Inject]
        public SubmitTeamNameIntroductionProgressSignal SubmitTeamNameIntroductionProgressSignal { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        /// <summary>
        /// True while the player is changing the name; it switches the submit button rule and
        /// enables the cancel button.
        /// </summary>
        private bool _isEditing;
        /// <summary>
        /// Generation counter for the edit-mode polling coroutine; bumping it makes any running
        /// loop exit at its next check.
        /// </summary>
        private int _editModeCheckId;

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            view.TeamNameInputField.shouldHideMobileInput = true;
            // The text is set before the listeners are attached, so it does not fire
            // OnInputChanged. The explicit OnInputTextUpdated call below then sets the initial
            // button state.
            view.TeamNameInputField.text = UserController.userName;
            AddListeners();
            OnInputTextUpdated();
            HideNameSubmission();
            StartIntro();
            // Incremented before the coroutine starts, so a loop left from an earlier appearance
            // sees a stale id and stops.
            _editModeCheckId++;
            ReminderUtil.StartCoroutine(CheckIfNeedsToGoIntoEditMode());
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            RemoveListeners();
            // Stops the polling coroutine without needing a handle to it.
            _editModeCheckId++;
        }

        public override void UpdateLocalization()
        {
            view.TitleLabel.text = localization.GetText("enter_name_popup_title");
            view.InstructionLabel.text = localization.GetText("enter_name_instruction");
            view.CancelButton.GetLabel().text = localization.GetText("enter_name_cancel_button");
            view.SubmitButton.GetLabel().text = localization.GetText("enter_name_save_button");
        }

        /// <summary>
        /// Back only cancels an edit in progress; when the player is not editing, nothing happens
        /// here.
        /// </summary>
        public override void OnBackButtonClicked()
        {
            if (_isEditing)
            {
                StopEditing();
            }
        }

        private void AddListeners()
        {
            view.SubmitButton.onClick.AddListener(OnSubmitTeamNameButtonClicked);
            view.CancelButton.onClick.AddListener(OnCancelButtonClicked);
            view.TeamNameInputField.onValueChanged.AddListener(OnInputChanged);
        }

        /// <summary>
        /// Polls focus once per frame because edit mode is entered when the field becomes focused,
        /// not when its value changes. The loop runs until the id moves on.
        /// </summary>
        private IEnumerator CheckIfNeedsToGoIntoEditMode()
        {
            int checkId = _editModeCheckId;
            while (checkId == _editModeCheckId)
            {
                if (!_isEditing && view.TeamNameInputField.isFocused)
                {
                    StartEditing();
                }

                yield return new WaitForEndOfFrame();
            }
        }

        private void OnCancelButtonClicked()
        {
            StopEditing();
        }

        private void StartEditing()
        {
            _isEditing = true;
            ShowCancelButton(true);
            SetSubmitButtonInteractable(false);
        }

        /// <summary>
        /// _isEditing is cleared first, so the onValueChanged fired by restoring the text already
        /// re-enables submit. The previous user name is put back, which discards the edit.
        /// </summary>
        private void StopEditing()
        {
            _isEditing = false;
            FocusAwayFromInputField();
            view.TeamNameInputField.text = UserController.userName;
            ShowCancelButton(false);
            SetSubmitButtonInteractable(true);
        }

        private void ShowCancelButton(bool show)
        {
            string trigger = show ? "ShowCancelButton" : "HideCancelButton";
            view.BottomButtonsAnimator.SetTrigger(trigger);
        }

        private void RemoveListeners()
        {
            view.SubmitButton.onClick.RemoveListener(OnSubmitTeamNameButtonClicked);
            view.TeamNameInputField.onValueChanged.RemoveListener(OnInputChanged);
            view.CancelButton.onClick.RemoveListener(OnCancelButtonClicked);
        }

        private void HideNameSubmission()
        {
            view.SubmitTeamNameTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Nested callbacks keep the order of message 1, its progress signal, message 2, its
        /// progress signal and then the entry panel.
        /// </summary>
        private void StartIntro()
        {
            ShowMessageAndWaitForClick("enter_name_introduction_1", () =>
            {
                SubmitTeamNameIntroductionProgressSignal.Dispatch("enter_name_introduction_1");
                ShowMessageAndWaitForClick("enter_name_introduction_2", () =>
                {
                    SubmitTeamNameIntroductionProgressSignal.Dispatch("enter_name_introduction_2");
                    ShowTeamSubmission();
                });
            });
        }

        private void ShowMessageAndWaitForClick(string key, System.Action callback)
        {
            view.InformationTransform.gameObject.SetActive(true);
            view.InfoMessageLabel.text = localization.GetText(key);
            view.ContinueButton.gameObject.SetActive(true);
            // The listener clears all of the button's listeners before running the callback. The
            // nested call then adds its own listener without this one firing again on later
            // clicks.
            view.ContinueButton.onClick.AddListener(() =>
            {
                view.ContinueButton.onClick.RemoveAllListeners();
                callback();
            });
        }

        private void ShowTeamSubmission()
        {
            view.InformationTransform.gameObject.SetActive(false);
            view.SubmitTeamNameTransform.gameObject.SetActive(true);
        }

        private void FocusAwayFromInputField()
        {
            EventSystem.current.SetSelectedGameObject(view.gameObject, null);
        }

        private void OnInputChanged(string val)
        {
            OnInputTextUpdated();
            ValidationResult res = TeamNameValidator.ValidateTeamName(val);
            // A failed result whose Reason is ValidationFailedOff shows no warning.
            if (!res.NameIsValid && res.Reason != ValidationFailedReason.ValidationFailedOff)
            {
                SetValidationWarning(res.WarningMessage);
            }
            else
            {
                HideValidationWarning();
            }
        }

        private void OnInputTextUpdated()
        {
            HideValidationWarning();

            // Outside edit mode, submit is always enabled. While editing, it needs text that is
            // non-empty and different from the stored name. For example, retyping the current name
            // leaves the button disabled.
            if (_isEditing == false)
            {
                SetSubmitButtonInteractable(true);
            }
            else
            {
                bool nameNotEmpty = !string.IsNullOrEmpty(view.TeamNameInputField.text);
                bool nameNotUnchanged = view.TeamNameInputField.text != UserController.userName;

                SetSubmitButtonInteractable(nameNotEmpty && nameNotUnchanged);
            }
        }

        private void HideValidationWarning()
        {
            SetValidationWarning(string.Empty);
        }

        private void SetValidationWarning(string val)
        {
            view.ValidationWarningLabel.text = val;
            // The container is shown only when there is text, so passing an empty string hides it.
            view.ValidationWarningContainer.gameObject.SetActive(!string.IsNullOrEmpty(val));
        }

        private void SetSubmitButtonInteractable(bool interactable)
        {
            view.SubmitButton.interactable = interactable;
        }

        private void OnSubmitTeamNameButtonClicked()
        {
            // An empty field submits the current stored name, which is validated like any other.
            string name = view.TeamNameInputField.text.IsNullOrEmpty() ? UserController.userName : view.TeamNameInputField.text;
            ValidationResult res = TeamNameValidator.ValidateTeamName(name);

            // The attempt is reported with its validity before it is accepted or rejected.
            TriedTeamNameChangeSignal.Dispatch(name, res.NameIsValid);

            if (res.NameIsValid)
            {
                AcceptTeamName(name);
            }
            else
            {
                SetValidationWarning(res.WarningMessage);
                // Submit stays disabled until the next input change, when OnInputTextUpdated
                // evaluates it again.
                SetSubmitButtonInteractable(false);
            }
        }

        private void AcceptTeamName(string teamName)
        {
            HideNameSubmission();
            UserController.userName = teamName;
            // The name is assigned to UserController before the state is persisted, so the saved
            // game state includes it. Listeners of the change signal run only after that save.
            Storage.PersistGamestate();
            TeamNameChangedSignal.Dispatch();
        }
    }
}
