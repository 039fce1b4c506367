/*
 * Match outcome flags, plus the choices of tempo and tackling style made before a match.
 */
using System;

namespace Alsanor.RoadToGlory.Models
{
    [Flags]
    public enum MatchResult
    {
        NotPlayed = 0,

        PlayerLost = 1,
        PlayerWon = 2,
        /// <summary>
        /// Draw sets both bits (1 | 2 = 3), so a draw tests true for both HasFlag(PlayerWon) and
        /// HasFlag(PlayerLost).
        /// </summary>
        Draw = PlayerWon | PlayerLost
    }

    public enum MatchTempoIntensity {
        /// <summary>
        /// -1 marks that no choice has been made, which keeps 0 free for Low.
        /// </summary>
        NotSet = -1,
        Low = 0,
        Medium = 1,
        High = 2
    }

    public enum MatchTacklingStyle {
        NotSet = -1,
        Soft = 0,
        Normal = 1,
        High = 2
    }
}
