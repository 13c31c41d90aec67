using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// Prompt that only needs acknowledging. There is no value to check, so sendResponse always
	/// sends.
	/// </summary>
	public class DecisionAnyKey : com.dramemex.EcrPosDriver.NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionAnyKey(string message, global::com.dramemex.EcrPosDriver.DisplayType displayType, int value, global::com.dramemex.EcrPosDriver.EcrPosDriver driver) : base(global::com.dramemex.EcrPosDriver.NotificationType.DECISION_ANY_KEY, message, displayType, value, driver)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			sendResponseInternal();
		}
	}
}
