namespace Alsanor.RoadToGlory.Game
{
    public enum GameEventType
    {
        PassAttempt,
        PassCompleted,
        Intercept,
        ShootAttempt,
        Goal,
        Corner,
        FreeKick,
        Foul,
        YellowCard,
        RedCard
    }
}
