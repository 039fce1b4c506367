/*
 * Turns arrow-key releases and finished touches into directions and matches them one by one
 * against a fixed eight-step sequence held in a queue. Completing the whole sequence raises
 * OnCheat and rebuilds the queue, so the code can be entered again. A press that does not match
 * the head of the queue rebuilds it from the start. Awake must run before Update, because Update
 * reads the queue that SetupSequence creates.
 */
namespace Alsanor.RoadToGlory.Cheating
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    public class KonamiCodeDetector : MonoBehaviour
    {
        /// <summary>
        /// Raised once each time the full sequence is completed. It is never raised when nothing is
        /// subscribed.
        /// </summary>
        public event Action OnCheat;

        /// <summary>
        /// Steps still to be entered, with the next expected step at the head.
        /// </summary>
        private Queue<directions> sequence;

        private void Awake()
        {
            this.SetupSequence();
        }

        /// <summary>
        /// The else-if chain handles at most one arrow key per frame, in the order Up, Down, Right,
        /// Left. Every touch that ended this frame is handled.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                this.HandleSequenceStep(directions.UP);
            }
            else if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                this.HandleSequenceStep(directions.DOWN);
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                this.HandleSequenceStep(directions.RIGHT);
            }
            else if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                this.HandleSequenceStep(directions.LEFT);
            }
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended)
                {
                    HandleOnFingerUp(touch.position);
                }
            }
        }

        private void SetupSequence()
        {
            sequence = new Queue<directions>();

            sequence.Enqueue(directions.UP);
            sequence.Enqueue(directions.DOWN);
            sequence.Enqueue(directions.LEFT);
            sequence.Enqueue(directions.RIGHT);
            sequence.Enqueue(directions.UP);
            sequence.Enqueue(directions.DOWN);
            sequence.Enqueue(directions.RIGHT);
            sequence.Enqueue(directions.LEFT);
        }

        /// <summary>
        /// After a mismatch the queue is reset, but the mismatching press is not checked against
        /// the first step. For example, UP UP leaves the queue expecting UP again.
        /// </summary>
        private void HandleSequenceStep(directions step)
        {
            if (sequence.Peek().Equals(step))
            {
                sequence.Dequeue();
            }
            else
            {
                SetupSequence();
            }

            // The count only reaches zero right after the last step is dequeued, because a reset
            // refills all eight steps.
            if (sequence.Count == 0)
            {
                if (OnCheat != null)
                    OnCheat();

                SetupSequence();
            }
        }

        /// <summary>
        /// Screen y starts at the bottom. With a height of 900 the boundary is 300, so y 100 gives
        /// DOWN, y 700 gives UP, and y 450 falls through to the left or right half by x.
        /// </summary>
        private void HandleOnFingerUp(Vector2 position)
        {
            var boundery = Screen.height/3f;
            if (position.y < boundery)
            {
                HandleSequenceStep(directions.DOWN);
            }
            else if (position.y > Screen.height - boundery)
            {
                HandleSequenceStep(directions.UP);
            }
            else if (position.x < Screen.width/2f)
            {
                HandleSequenceStep(directions.LEFT);
            }
            else
            {
                HandleSequenceStep(directions.RIGHT);
            }
        }

        private enum directions
        {
            LEFT,
            RIGHT,
            UP,
            DOWN
        }
    }
}
