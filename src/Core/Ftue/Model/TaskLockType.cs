namespace Alsanor.RoadToGlory.Ftue
{
    public enum TaskLockType
    {
        none,
        dashboard,
        matches,
        squad_and_tactics,
        card_training,
        team_drills,
        transfer_market,
        club_management,
        competitions,
        merchandising,
        sponsorships
    }
}
