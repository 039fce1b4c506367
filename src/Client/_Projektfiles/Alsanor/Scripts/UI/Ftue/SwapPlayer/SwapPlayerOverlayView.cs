/*
 * Overlay that draws an arrow from one UI element to another and shows an animated instruction
 * hand. InitializeTargets activates the object and, at the end of the frame, converts both
 * elements' world positions into this object's local space, then places, rotates and stretches the
 * arrow. SetVisible stops hand tweens before showing or hiding and restarts the hand movement when
 * shown.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI.Ftue.SwapPlayer
{
    public partial class SwapPlayerOverlayView : MonoBehaviour
    {
        private const float HAND_MOVE_DURATION = 2f;
        private const float HAND_FADE_DURATION = 0.3f;

        [SerializeField]
        private RectTransform arrowTransform;

        [SerializeField]
        private RectTransform instructionHandTransform;

        private Vector2 _from;
        private Vector2 _to;

        private bool _hasTargets;

        public bool HasTargets
        {
            get { return _hasTargets; }
        }

        private CanvasGroup _instructionHandCanvas
        {
            get { return instructionHandTransform.GetComponent<CanvasGroup>(); }
        }

        public void InitializeTargets(RectTransform fromTransform, RectTransform toTransform)
        {
            // Activated first, since Unity cannot start a coroutine on an inactive GameObject.
            gameObject.SetActive(true);
            StartCoroutine(DoSetTargets(fromTransform, toTransform));
        }

        private IEnumerator DoSetTargets(RectTransform fromTransform, RectTransform toTransform)
        {
            yield return new WaitForEndOfFrame();

            _hasTargets = true;
            _from = this.transform.InverseTransformPoint(fromTransform.position);
            _to = this.transform.InverseTransformPoint(toTransform.position);

            arrowTransform.localPosition = _from;
            arrowTransform.rotation = GetRotationForPointer();
            float distance = Vector2.Distance(_from, _to);
            // The arrow spans the gap less 80 units, e.g. 300 units between the points gives a
            // height of 220.
            arrowTransform.sizeDelta = new Vector2(arrowTransform.sizeDelta.x, distance - 80);
        }

        public void SetVisible(bool show)
        {
            StopCoroutine(DoMoveHand());
            _instructionHandCanvas.DOKill();
            instructionHandTransform.DOKill();

            gameObject.SetActive(show);
            if (show)
            {
                StartCoroutine(DoMoveHand());
            }
        }

        private Quaternion GetRotationForPointer()
        {
            // upVec is always (0, -1), so the angle runs from straight down to the vector from _to
            // back to _from. Example: _from (0,0) and _to (100,0) give endVec (-1,0), cross z -1
            // and angle -90, a clockwise turn that points the arrow's local up axis at _to.
            Vector2 upVec = _from - (_from + Vector2.up);
            Vector2 startVec = upVec.normalized;
            Vector2 endVec = (_from - _to).normalized;

            float rotationDirection = Vector3.Cross(startVec, endVec).z < 0 ? -1.0f : 1.0f;
            float angle = rotationDirection * Vector3.Angle(startVec, endVec);
            Vector3 rot = new Vector3(0, 0, angle);

            return Quaternion.Euler(rot);
        }
    }
}
