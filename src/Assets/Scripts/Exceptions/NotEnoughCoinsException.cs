/*
 * Exception for a coin shortfall, with the required and actual amounts written into its message.
 */
using System;

namespace Alsanor.RoadToGlory.Exceptions
{
    public class NotEnoughCoinsException : Exception
    {
        public NotEnoughCoinsException(int requiredAmount, int actualAmount)
            : base(string.Format("Not enough coins:required:{0},actual{1}", requiredAmount, actualAmount))
        {
        }
    }
}
