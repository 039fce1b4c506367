/*
 * Pairs a game event with its comment strings; the params constructor accepts comments listed
 * inline or as an array.
 */
using Alsanor.RoadToGlory.Game;

namespace Alsanor.RoadToGlory.Announcer{
public class Commentary
{
  /* Fields */
  public GameEvent GameEvent;
  public string[] Comments;

  public Commentary(GameEvent gameEvent, params string[] comments)
  {
    this.GameEvent = gameEvent;
    this.Comments = comments;
  }

} // end Commentary

} // end namespace Alsanor.RoadToGlory.Announcer
