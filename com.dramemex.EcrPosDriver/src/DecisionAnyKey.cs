/*
 * A notification that needs only an acknowledgement. It sets no auxiliary data, and sendResponse
 * goes straight to sendResponseInternal with no check.
 */
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	public class DecisionAnyKey : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionAnyKey(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_ANY_KEY, message, displayType, timeout, driver)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			sendResponseInternal();
		}
	}
}
