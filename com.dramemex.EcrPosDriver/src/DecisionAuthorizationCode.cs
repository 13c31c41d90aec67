/*
 * A notification that asks for an authorization code string. The code is held in auxiliaryData and
 * checked before sendResponseInternal sends the response.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionAuthorizationCode : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionAuthorizationCode(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_AUTHORIZATION_CODE, message, displayType, timeout, driver)
		{
			auxiliaryData = null;
		}
		
		public virtual void setAuthorizationCode(string code)
		{
			// No check here; validation waits until sendResponse.
			auxiliaryData = code;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// The code must be non-null and, after trimming, 1 to 6 characters long. For example,
			// " 12345 " passes as five characters, while "1234567" or "   " throws
			// ResponseInvalidException.
			if (auxiliaryData == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim((string) auxiliaryData)) || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim((string) auxiliaryData)) > 6)
			{
				throw new ResponseInvalidException("Authorization code must be set and cannot be empty or longer than 6 digits.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
