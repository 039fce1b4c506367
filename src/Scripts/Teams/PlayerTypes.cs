namespace Alsanor.RoadToGlory.Teams
{
    public enum PlayerTypes
    {
        NONE = -1,
        STR,
        LW,
        RW,
        AMC,
        MC,
        DMC,
        CB,
        LB,
        RB,
        GK,
        ALL // Hack to select all players in a TableView
    }
}
