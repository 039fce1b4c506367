namespace Assets.Sources.UI.Transfer
{
    public interface IRemainingBiddingTimeObserver
    {
    }
}
