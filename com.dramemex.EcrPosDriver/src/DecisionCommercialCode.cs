using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionCommercialCode : com.dramemex.EcrPosDriver.NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionCommercialCode(string message, global::com.dramemex.EcrPosDriver.DisplayType displayType, int value, global::com.dramemex.EcrPosDriver.EcrPosDriver driver) : base(com.dramemex.EcrPosDriver.NotificationType.DECISION_COMMERCIAL_CODE, message, displayType, value, driver)
		{
			// Null means no code yet, which sendResponse refuses.
			auxiliaryData = null;
		}
		
		public virtual void setCommertialCode(string code)
		{
			auxiliaryData = code;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// Trimmed length must be 1 to 3, so " 12 " passes and "1234" fails. Any characters are
			// accepted.
			if (auxiliaryData == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim((string) auxiliaryData)) || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim((string) auxiliaryData)) > 3)
			{
				throw new global::com.dramemex.EcrPosDriver.ResponseInvalidException("Commercial code must be set and cannot be empty or longer than 3 digits.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
