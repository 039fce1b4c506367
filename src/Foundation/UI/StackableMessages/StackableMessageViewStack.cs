/*
 * Shows a queue of pooled notification cells one at a time under a target transform and raises
 * AllShown when it is done. ShowMessages stores the queue and shows its first entry. Each cell's
 * OnShown drops the head entry and starts the next one, so cells appear in sequence. OnClosed
 * unsubscribes the cell and returns it to the pool, and fires AllShown once the queue is empty and
 * no cell is still open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Lambda;
using Alsanor.RoadToGlory.Assets;

namespace Alsanor.RoadToGlory.UI
{
  public class StackableMessageData
  {
    public string ResourcePath;
    public object Payload;
  }

  public class StackableMessageViewStack : IStackableMessageViewStack
  {
    [Inject]
    public IAssetPool AssetPool { get; set; }
    public System.Action AllShown { get; set; }

    private int _speedCoefficient;
    private List<StackableMessageData> _notificationData;
    private RectTransform _targetTransform;
    /// <summary>
    /// Counts cells taken from the pool and not yet closed, so AllShown waits until the last shown
    /// cell has also closed.
    /// </summary>
    private int _activeCellCount;

    /// <summary>
    /// The list is kept by reference and emptied as cells are shown, so the caller's list ends up
    /// empty. A zero speed, an empty list or a missing target fires AllShown at once.
    /// </summary>
    public void ShowMessages(RectTransform targetTransform, List<StackableMessageData> notificationData, int speedCoefficient)
    {
      if( speedCoefficient == 0 || notificationData.Count == 0 || targetTransform == null )
      {
        DispatchAllCommentariesShown();
        return;
      }

      _speedCoefficient = speedCoefficient;
      _notificationData = notificationData;
      _targetTransform = targetTransform;

      ShowCommentaries();
    }

    private void ShowCommentaries()
    {
      ShowNextCommentaryCell();
    }

    private void ShowNextCommentaryCell()
    {
      // The head of the queue stays in place until this cell reports OnShown.
      StackableMessageData data = _notificationData[0];
      StackableNotificationCell cell = AssetPool.GetFromPool<StackableNotificationCell>( data.ResourcePath );
      cell.Initialize( data.Payload );

      InitializeCell(cell);
      cell.Show(_speedCoefficient);
    }

    private void InitializeCell( StackableNotificationCell cell )
    {
      cell.transform.SetParent( _targetTransform );
      cell.transform.localScale = Vector3.one;
      cell.transform.localPosition = Vector3.zero;
      cell.OnShown += OnCommentaryCellShown;
      cell.OnClosed += OnCommentaryCellClosed;
      _activeCellCount++;
    }

    private void OnCommentaryCellShown( StackableNotificationCell cell )
    {
      // Removing the head only after the cell is shown keeps the list non-empty while a cell is
      // still appearing, so the check in OnCommentaryCellClosed cannot fire early.
      _notificationData.RemoveAt(0);

      if (_notificationData.Count > 0)
      {
        ShowNextCommentaryCell();
      }
    }

    private void OnCommentaryCellClosed( StackableNotificationCell cell )
    {
      cell.OnShown -= OnCommentaryCellShown;
      cell.OnClosed -= OnCommentaryCellClosed;

      AssetPool.ReturnToPool( cell.gameObject );
      _activeCellCount--;

      // Both conditions are needed: the queue may be empty while earlier cells are still open, or
      // a cell may close before later ones have been shown.
      if (_notificationData.Count == 0 && _activeCellCount == 0)
      {
        DispatchAllCommentariesShown();
      }
    }

    private void DispatchAllCommentariesShown()
    {
      if (AllShown != null)
      {
        AllShown();
      }
    }
  }
}
