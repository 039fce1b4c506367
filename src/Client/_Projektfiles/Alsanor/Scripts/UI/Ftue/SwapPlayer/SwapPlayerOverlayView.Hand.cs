using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI.Ftue.SwapPlayer
{
    public partial class SwapPlayerOverlayView
    {
        private IEnumerator DoMoveHand()
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();

                if (!_hasTargets)
                {
                    continue;
                }

                instructionHandTransform.localPosition = _from;
                _instructionHandCanvas.alpha = 0f;
                _instructionHandCanvas.DOFade(1f, HAND_FADE_DURATION);
                instructionHandTransform.DOLocalMove(_to, HAND_MOVE_DURATION);
                yield return new WaitForSeconds(HAND_MOVE_DURATION);

                _instructionHandCanvas.DOFade(0f, HAND_FADE_DURATION);
                yield return new WaitForSeconds(HAND_FADE_DURATION);
            }
        }
    }
}
