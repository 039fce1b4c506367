namespace Alsanor.RoadToGlory.Announcer
{
    public enum TackleOutcome
    {
        None,
        NoCard,
        YellowCard,
        SecondYellowCard,
        RedCard
    }
}
