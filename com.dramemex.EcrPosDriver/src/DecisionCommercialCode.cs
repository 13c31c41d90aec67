/*
 * A notification that asks for a commercial code string. The code is kept in auxiliaryData, is
 * null until setCommertialCode is called, and is validated before sending.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionCommercialCode : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionCommercialCode(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_COMMERCIAL_CODE, message, displayType, timeout, driver)
		{
			auxiliaryData = null;
		}
		
		/// <summary>
		/// No check here; sendResponse does the validation.
		/// </summary>
		public virtual void setCommertialCode(string code)
		{
			auxiliaryData = code;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// Requires a non-null code whose trimmed length is 1 to 3 characters. For example, "
			// 42 " passes as two characters, while "1234" or a blank string throws
			// ResponseInvalidException.
			if (auxiliaryData == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim((string) auxiliaryData)) || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim((string) auxiliaryData)) > 3)
			{
				throw new ResponseInvalidException("Commercial code must be set and cannot be empty or longer than 3 digits.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
