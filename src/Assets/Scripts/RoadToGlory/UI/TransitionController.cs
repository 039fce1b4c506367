/*
 * Runs the match setup's open and close animation on one Animator driven by a bool parameter. Once
 * the target state is reached, it either disables the Animator after opening or hides its object
 * after closing.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the open and close transition animation of the match setup.
/// </summary>
public class TransitionController : MonoBehaviour
{
    private const string OPEN = "Open";
    private const string CLOSE = "Close";

    public Animator transition;

    private int openStateID;

    private void Start()
    {
        openStateID = Animator.StringToHash(OPEN);
    }

    public void OpenMatchSetup()
    {
        transition.gameObject.SetActive(true);
        transition.SetBool(openStateID, true);
        StartCoroutine(CallBackWhenAnimationDone(OPEN, () =>
        {
            // Disabling the Animator once the Open state is reached holds the opened pose without
            // further evaluation.
            transition.enabled = false;
        }));
    }

    public void CloseMatchSetup()
    {
        // The Animator is re-enabled first, because while disabled it would not react to the bool
        // change.
        transition.enabled = true;
        transition.SetBool(openStateID, false);
        StartCoroutine(CallBackWhenAnimationDone(CLOSE, () =>
        {
            transition.gameObject.SetActive(false);
        }));
    }

    private IEnumerator CallBackWhenAnimationDone(string animationName, Action callBack)
    {
        // The state is checked once before the first yield, so if layer 0 is already in the named
        // state, the callback runs immediately. Otherwise the state is polled at the end of each
        // frame.
        bool closeStateReached = transition.GetCurrentAnimatorStateInfo(0).IsName(animationName);
        while (!closeStateReached)
        {
            closeStateReached = transition.GetCurrentAnimatorStateInfo(0).IsName(animationName);
            yield return new WaitForEndOfFrame();
        }
        callBack();
    }
}
