namespace Alsanor.RoadToGlory.Ftue
{
    public enum TaskType
    {
        none,
        task_submit_team_name,
        task_win_match_1,
        task_select_tactic,
        task_win_match_2,
        task_card_training,
        task_win_match_3,
        task_start_drill,
        task_win_match_4,
        task_buy_player,
        task_sub_purchased_player,
        task_win_match_5,
        task_collect_merchandising,
        task_win_match_6,
        None = none
    }
}
