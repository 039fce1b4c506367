/*
 * Shows the string payload in a popup and closes the popup by itself. The countdown starts
 * immediately when the view has no TransitionProxy. Otherwise it starts once the proxy reports the
 * popup open. The close runs in a coroutine started through Job.make.
 */
using System.Collections;
using UnityEngine;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    /// Mediator for <see cref="ModalSimpleMessageView"/>
    /// </summary>
    public class ModalSimpleMessageMediator : Alsanor.Strange.Mediators.Mediator<ModalSimpleMessageView>
    {
        #region Insets and Editor Properties

        /// <summary>
        /// Seconds the message stays up after the popup is open.
        /// </summary>
        private const float ReadingTime = 1.2f;

        #endregion Insets and Editor Properties

        #region Strange Lifecycle

        public override Alsanor.Strange.Mediators.MediatorType MediatorType
        {
            get { return Alsanor.Strange.Mediators.MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            // Fetched on every appear; a null result makes the countdown start at once.
            _transitionProxy = view.GetComponent<TransitionProxy>();

            // A direct cast, so a non-string payload throws here.
            var message = (string)payload;
            view.message.text = message;

            Job.make(HideView(), true);
        }

        #endregion Strange Lifecycle

        TransitionProxy _transitionProxy;

        #region Private Methods

        private IEnumerator HideView()
        {
            if (_transitionProxy == null)
            {
                yield return CloseViewAfterSeconds();
            }
            else
            {
                // Polls once per frame until the opening transition finishes, so the reading time
                // is not spent on the animation.
                while (!_transitionProxy.IsOpen())
                {
                    yield return new WaitForEndOfFrame();
                }
                yield return CloseViewAfterSeconds();
            }
        }

        private IEnumerator CloseViewAfterSeconds()
        {
            // Example: with ReadingTime 1.2, the popup closes 1.2 seconds after it is open.
            yield return new WaitForSeconds(ReadingTime);

            ViewManager.CloseView(this, null, CloseType.Ok);
        }

        #endregion Private Methods
    }
}
