namespace Alsanor.RoadToGlory.Announcer
{
    public enum AttackOutcome
    {
        Goal,
        SaveByKeeper,
        OffTarget,
        Corner,
        CornerIntercepted,
        BlockedByDefender
    }
}
