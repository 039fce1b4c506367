/*
 * A row of buttons with a highlight that slides under the chosen one and, when both sprites are
 * set, marks it with selectedSprite and the rest with deselectedSprite. Awake wires the clicks,
 * which are reported through OnButtonClick by list index, and Start moves the highlight to the
 * first button. MoveHighlightToButtonIndex animates the change, while LockOnButtonIndex and
 * ResetHighlightToFirstIndex snap to it at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace Alsanor.RoadToGlory.UI
{
    public class HorizontalScrollButtonBar : MonoBehaviour
    {
        //Constants
        private static float DURATION = 0.25f;

        //UI Public
        public List<Button> buttons;
        public RectTransform highlight;
        public Sprite selectedSprite;
        public Sprite deselectedSprite;

        //Delegate
        public delegate void TopBarButtonClick(int index);
        public event TopBarButtonClick OnButtonClick;

        void Awake()
        {
            for(int i = 0; i < buttons.Count; i++)
            {
                Button button = buttons[i];
                // button is declared inside the loop body, so each listener captures its own
                // button rather than the last one.
                button.onClick.AddListener(() =>
                {
                    DispatchButtonClick(button);
                });
            }
        }

        void Start()
        {
            MoveHighlightToButtonIndex(0);
        }

        public void MoveHighlightToButtonIndex(int index)
        {
            if (index >= 0 && index < buttons.Count)
            {
                float moveToPositionX = buttons[index].transform.localPosition.x;
                // Tweens to the button's x over 0.25 seconds; the sprites swap only when the tween
                // completes, so they lag behind the highlight.
                highlight.DOLocalMoveX(moveToPositionX, DURATION).SetEase(Ease.OutExpo).OnComplete(() =>
                {
                    if (selectedSprite != null && deselectedSprite != null)
                    {
                        for (int i = 0; i < buttons.Count; i++)
                        {
                            buttons[i].image.sprite = i == index ? selectedSprite : deselectedSprite;
                        }
                    }
                });
            }
        }

        public void LockOnButtonIndex(int index)
        {
            if (index >= 0 && index < buttons.Count)
            {
                SetHighlightToButtonIndex(index);
                for (int i = 0; i < buttons.Count; i++)
                {
                    // Only the locked button stays clickable; UnlockButtons restores all of them.
                    buttons[i].interactable = i == index ? true : false;
                }
            }
        }

        public void UnlockButtons()
        {
            for (int i = 0; i < buttons.Count; i++)
                buttons[i].interactable = true;
        }

        public void ResetHighlightToFirstIndex()
        {
            SetHighlightToButtonIndex(0);
        }

        void SetHighlightToButtonIndex(int index)
        {
            // Stops any running slide first, so an unfinished tween cannot move the highlight away
            // from the snapped position or swap the sprites later.
            highlight.DOKill();
            float moveToPositionX = buttons[index].transform.localPosition.x;
            highlight.localPosition = new Vector2(moveToPositionX, highlight.localPosition.y);
            if (selectedSprite != null && deselectedSprite != null)
            {
                for (int i = 0; i < buttons.Count; i++)
                {
                    buttons[i].image.sprite = i == index ? selectedSprite : deselectedSprite;
                }
            }
        }

        void DispatchButtonClick(Button button)
        {
            // With no subscriber a click does nothing at all, not even move the highlight.
            if (OnButtonClick != null)
            {
                int index = buttons.IndexOf(button);
                MoveHighlightToButtonIndex(index);
                OnButtonClick(index);
            }
        }
    }

}//Close namespace
