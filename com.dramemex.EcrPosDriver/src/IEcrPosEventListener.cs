namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// Receives the events of an EcrPosDriver it was added to: notification messages, finished
	/// transactions, connection and POS errors.
	/// </summary>
	public interface IEcrPosEventListener
	{
		void eventReceived(EcrPosEvent ecrPosEvent);
	}
}
