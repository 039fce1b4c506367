/*
 * Card kinds: None, then one group of three per stat, one member for each rarity tier.
 */
namespace Alsanor.RoadToGlory.Models {
    public enum CardType {
        /// <summary>
        /// The zero default, which belongs to no stat or rarity tier.
        /// </summary>
        None,

        /// <summary>
        /// Each of the fourteen stat groups runs plain, _rare, _legendary in that order, giving 42
        /// members after None with implicit values 1 to 42. Inserting a member mid-list shifts
        /// every later value.
        /// </summary>
        attacking,
        attacking_rare,
        attacking_legendary,

        defending,
        defending_rare,
        defending_legendary,

        passing,
        passing_rare,
        passing_legendary,

        first_touch,
        first_touch_rare,
        first_touch_legendary,

        playmaking,
        playmaking_rare,
        playmaking_legendary,

        intercepting,
        intercepting_rare,
        intercepting_legendary,

        marking,
        marking_rare,
        marking_legendary,

        positioning,
        positioning_rare,
        positioning_legendary,

        ball_control,
        ball_control_rare,
        ball_control_legendary,

        finishing,
        finishing_rare,
        finishing_legendary,

        tackling,
        tackling_rare,
        tackling_legendary,

        sliding,
        sliding_rare,
        sliding_legendary,

        shooting,
        shooting_rare,
        shooting_legendary,

        blocking,
        blocking_rare,
        blocking_legendary
    }
}
