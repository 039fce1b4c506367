/*
 * Shows a player view built for marking inside this component's container, and forwards clicks on
 * its button to a callback with this component as the argument. Init must run first, because
 * SetInteractable and SetMarked both use the PlayerView that Init creates.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public class MarkablePlayer : MonoBehaviour
    {
        [SerializeField]
        private RectTransform PlayerViewContainer;
        [SerializeField]
        private Button Button;
        public string PlayerId;
        public ICompactPlayerView PlayerView;

        private bool _isMarked;
        public bool IsMarked
        {
            get { return _isMarked; }
        }

        public void Init(IFormationPlayerViewBuilder builder, RectTransform field, PlayerVO player, int jerseyId)
        {
            PlayerId = player.ID;
            // The builder call returns the builder, so the new view is attached to the field at
            // the origin before it is moved into the container below.
            builder.BuildForMarkingOthers(player.level, jerseyId, out PlayerView).
                ResizeAndAttachPlayerToField(PlayerView, field, Vector3.zero);
            var markedPlayerRect = PlayerView.GetRectTransform();
            // Reparenting moves the view from the field into the container, and position and scale
            // are reset so it sits at the container's origin at unit size.
            markedPlayerRect.SetParent(PlayerViewContainer);
            markedPlayerRect.localPosition = Vector3.zero;
            markedPlayerRect.localScale = Vector3.one;
        }

        public void SetInteractable(bool interactable)
        {
            // Players that can't be chosen are drawn at half opacity.
            var alpha = interactable ? 1f : 0.5f;
            PlayerView.SetAlpha(alpha, true);
            Button.interactable = interactable;
        }

        public void SetMarked(bool isEnabled)
        {
            _isMarked = isEnabled;
            var marking = PlayerView.GetElement<MarkingElement>();
            marking.SetMarked(isEnabled);
        }

        public void AddClickListener(MarkableButtonClick onClick)
        {
            Button.onClick.AddListener(() => onClick.Invoke(this));
        }

        public void RemoveClickListener(MarkableButtonClick onClick)
        {
            Button.onClick.RemoveAllListeners();
        }
    }
}
