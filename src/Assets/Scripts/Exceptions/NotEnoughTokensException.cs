/*
 * Exception for a token shortfall, with the required and actual amounts written into its message.
 */
using System;

namespace Alsanor.RoadToGlory.Exceptions
{
    public class NotEnoughTokensException : Exception
    {
        public NotEnoughTokensException(int requiredAmount, int actualAmount)
            : base(string.Format("Not enough tokens:required:{0},actual{1}", requiredAmount, actualAmount))
        {
        }
    }
}
