/*
 * Draws a simulated match on a pitch panel: the ball image is tweened to grid positions, and short
 * fading lines in the team's colour trace its latest moves. MoveBall converts a grid point to a
 * local position, clears the trail when possession changes, moves the ball and, from the second
 * move on, draws a line from the last recorded position. _ballHistory and _lines are shared by
 * these steps and are emptied by Reset and OnDisable.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Application = UnityEngine.Application;
using Random = System.Random;

namespace Alsanor.RoadToGlory.UI.Simulation
{
  public class SimulationView : Mediators.MediatorView
  {
    public RectTransform SimRoot;
    public RectTransform SimCommentaryRoot;
    public Image SimCommentaryShadow;

    public Image Ball;
    public Sprite Empty;

    public KeyMoments KeyMoments;

    private Tweener _activeTweener;
    private Tweener _fillTween;
    private bool    _isHomeTeam;

    private readonly List<Vector2> _ballHistory = new List<Vector2>();
    private readonly List<Image>   _lines       = new List<Image>();

    /// <summary>
    /// The fixed seed gives the same in-cell jitter sequence every time a view is created.
    /// </summary>
    private readonly Random _positionRandomizer = new Random(10);
    private          Rect   _cellSize;

    protected override void OnEnable()
    {
      base.OnEnable();
      _cellSize = CalculateCellSize();
      // The panel's rect can change after layout, so the cell size is measured again whenever the
      // view is rendered.
      OnViewRendered += () => { _cellSize = CalculateCellSize(); };
    }

    /// <summary>
    /// The panel is split into 4 columns and 8 rows; a 400×800 panel gives 100×100 cells.
    /// </summary>
    private Rect CalculateCellSize() {
      var cellSize = new Rect();
      cellSize.width  = SimRoot.rect.width / 4;
      cellSize.height = SimRoot.rect.height / 8;

      return cellSize;
    }

    public void OnDisable()
    {
      _lines.Clear();
      _ballHistory.Clear();
    }

    public void Reset()
    {
      // The ball tween is paused and killed only while it is running. The fill tween is always
      // killed and cleared.
      if( _activeTweener != null && _activeTweener.IsPlaying() )
      {
        _activeTweener.Pause();
        _activeTweener.Kill();
      }

      if( _fillTween != null )
      {
        _fillTween.Kill();
        _fillTween = null;
      }

      Ball.transform.localPosition = Vector3.zero;

      foreach( Image line in _lines )
      {
        Destroy( line.gameObject );
      }

      _lines.Clear();
      _ballHistory.Clear();

      // Possession starts with the home team, so an away move right after a reset clears the
      // trail.
      _isHomeTeam = true;

      KeyMoments.Clear();
    }

    public Vector2 MoveBall(bool isHomeTeam, GridPoint gridPoint, float duration, bool randomizePositionInCell)
    {
      Vector3 localPosition = ConvertGridPointToLocalPosition( gridPoint, randomizePositionInCell );

      UpdateBallPossession( isHomeTeam );

      TweenBall( duration, localPosition.x, localPosition.y );

      // The first move after a reset or a possession change has no earlier point, so it draws no
      // line.
      if( _ballHistory.Count > 0 )
      {
        DrawLineTo( isHomeTeam, localPosition.x, localPosition.y, duration );
      }

      _ballHistory.Add( new Vector2( localPosition.x, localPosition.y ) );

      return new Vector2( localPosition.x, localPosition.y );
    }

    /// <summary>
    /// Places the ball at once, without jitter, and leaves the history and the lines unchanged.
    /// </summary>
    public void SetBallPosition(GridPoint gridPoint)
    {
      Ball.transform.localPosition = ConvertGridPointToLocalPosition( gridPoint, false );
    }

    private Vector3 ConvertGridPointToLocalPosition(GridPoint gridPoint, bool randomizePositionInCell)
    {
      // Grid y runs along the horizontal axis in reverse and grid x along the vertical one. With
      // 100×100 cells, point (x=3, y=5) gives a=5, which maps to (0,0), the centre of the panel.
      int a = 10 - gridPoint.y;

      int maxCellWidth  = (int)_cellSize.width;
      int maxCellHeight = (int)_cellSize.height;

      // With jitter, Next(100) returns 0..99, and subtracting 50 gives an offset of -50..49 inside
      // the cell.
      float localPositionX = _cellSize.width * ( a - 5 ) + ( randomizePositionInCell
                               ? _positionRandomizer.Next( maxCellWidth ) - maxCellWidth / 2
                               : 0 );

      float localPositionY = _cellSize.height * ( gridPoint.x - 3 ) + ( randomizePositionInCell
                                 ? _positionRandomizer.Next( maxCellHeight ) - maxCellHeight / 2
                                 : 0 );

      // Positions are clamped to the panel's half-size, so y=0 (a=10, X=500) on a 400-wide panel
      // ends at X=200.
      localPositionX = Math.Max( -1 * (int)SimRoot.rect.width / 2, localPositionX );
      localPositionX = Math.Min( (int)SimRoot.rect.width / 2, localPositionX );

      localPositionY = Math.Max( -1 * (int)SimRoot.rect.height / 2, localPositionY );
      localPositionY = Math.Min( (int)SimRoot.rect.height / 2, localPositionY );

      return new Vector3( localPositionX, localPositionY, 0f );
    }

    private void TweenBall(float duration, float localPositionX, float localPositionY)
    {
      // The ball moves over a fixed 0.05 seconds, and DOTween's snapping flag rounds it to whole
      // units.
      _activeTweener = Ball.transform.DOLocalMove( new Vector3( localPositionX, localPositionY, 0f ), 0.05f, true );
    }

    private void DrawLineTo(bool isHomeTeam, float localPositionX, float localPositionY, float duration)
    {
      Vector2 prevPosition = _ballHistory[_ballHistory.Count - 1];

      // The y component is negated, and the cross product's z equals -dy, so angles of downward
      // moves become 360 minus the angle. A move of (0,-100) gives 90 and then 270, pointing down;
      // a move of (0,100) keeps 90.
      float angle = Vector2.Angle( new Vector2( 1f, 0f ),
        new Vector2( localPositionX - prevPosition.x, -localPositionY + prevPosition.y ) );

      Vector3 cross = Vector3.Cross( new Vector2( 1f, 0f ),
        new Vector2( localPositionX - prevPosition.x, -localPositionY + prevPosition.y ) );

      if( cross.z > 0 )
      {
        angle = 360F - angle;
      }

      // The length is the straight distance between the two points, used as the line's width.
      float lineLength = Mathf.Sqrt( ( prevPosition.x - localPositionX ) * ( prevPosition.x - localPositionX )
                                     + ( prevPosition.y - localPositionY ) *
                                     ( prevPosition.y - localPositionY ) );

      var  gameObject = new GameObject( "line" );
      var  img        = gameObject.AddComponent<Image>();
      img.type        = Image.Type.Filled;
      img.fillMethod  = Image.FillMethod.Horizontal;
      img.fillAmount  = 0.0f;
      img.sprite      = Empty;
      img.rectTransform.sizeDelta = new Vector2( lineLength, 4.0f );

      img.transform.Rotate( new Vector3( 0f, 0f, 1f ), angle );
      // With the pivot at the left edge, placing the line at the previous point makes it stretch
      // toward the new point as the horizontal fill grows.
      img.rectTransform.pivot = new Vector2( 0.0f, 0.5f );
      img.transform.SetParent( SimRoot.transform );
      // Placed as the first child, the line draws behind the ball and the other panel contents.
      img.transform.SetAsFirstSibling();
      img.color               = !isHomeTeam ? Colors.AWAY : Colors.HOME;
      gameObject.transform.localPosition = new Vector3( prevPosition.x, prevPosition.y, 0f );
      gameObject.transform.localScale    = Vector3.one;
      _lines.Add( img );

      // Only the two newest lines are kept; the oldest is destroyed when a third is added.
      if( _lines.Count > 2 )
      {
        Image line = _lines[0];
        Destroy( line.gameObject );
        _lines.RemoveAt( 0 );
      }

      // The line fills in over 0.05 seconds while fading to transparent over 0.2 seconds. Only the
      // latest fill tween is kept for Reset.
      _fillTween = img.DOFillAmount( 1.0f, 0.05f );
      img.DOFade( 0, 0.2f );
    }

    private void UpdateBallPossession(bool isHomeTeam)
    {
      if( _isHomeTeam != isHomeTeam )
      {
        _isHomeTeam = isHomeTeam;

        foreach( Image line in _lines )
        {
          Destroy( line.gameObject );
        }

        _lines.Clear();

        if( _ballHistory.Count > 0 )
        {
          // On a change of possession, the lines are removed and only the ball's last position is
          // kept, so the next line starts from where the ball is now.
          _ballHistory.RemoveRange( 0, _ballHistory.Count - 1 );
        }
      }
    }
  }
}
