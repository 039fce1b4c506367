namespace Alsanor.RoadToGlory.UI.Ftue.SubmitName
{
    public enum ValidationFailedReason
    {
        //Errors raised on client after perform a validation
        ValidationFailedBelowMinChars,
        ValidationFailedAboveMaxChars,
        ValidationFailedErrorSpaces,
        ValidationFailedErrorSpecial,
        ValidationFailedOff
    }
}
