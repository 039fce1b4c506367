/// <summary>
/// Constant key strings for tracking, gathered so each name is defined in one place.
/// </summary>
public class TrackingKeys
{
	public const string EVENT = "event";
	public const string PURCHASES = "purchases";
	public const string PAYMENTS = "pay_det";
	public const string TRANSFER = "transfer_market";
	public const string SPONSOR = "sponsor";
	public const string CUSTOMIZATION = "clubcus";
	public const string UI = "ui";
	public const string FUNNEL = "funnel";
}
