/*
 * Declares a player view made of elements derived from AbstractTeamPlayerDisplayElement, which are
 * added, fetched, shown and rendered by generic type rather than by name. It also provides alpha,
 * interactability and RectTransform access.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public interface ICompactPlayerView
    {
        void AddElement<T>(T element) where T : AbstractTeamPlayerDisplayElement;

        T GetElement<T>() where T : AbstractTeamPlayerDisplayElement;

        void ShowElement<T>(bool show) where T : AbstractTeamPlayerDisplayElement;

        void RenderElement<T>(bool animated) where T : AbstractTeamPlayerDisplayElement;

        RectTransform GetRectTransform();

        void SetAlpha(float alpha, bool animate = false);

        void SetInteractable(bool interactable);

        bool IsInteractable { get; }
    }
}
