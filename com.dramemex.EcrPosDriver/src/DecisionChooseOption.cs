using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionChooseOption : com.dramemex.EcrPosDriver.NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionChooseOption(string message, global::com.dramemex.EcrPosDriver.DisplayType displayType, int value, global::com.dramemex.EcrPosDriver.EcrPosDriver driver) : base(com.dramemex.EcrPosDriver.NotificationType.DECISION_CHOOSE_OPTION, message, displayType, value, driver)
		{
			// -1 means no option chosen yet, which sendResponse refuses.
			auxiliaryData = new java.lang.Integer(- 1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setChoosenOption(int option)
		{
			auxiliaryData = new java.lang.Integer(option);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// Accepts 1 to 9 only. A positive value whose decimal text has one character, so 10
			// fails.
			if (((java.lang.Integer) auxiliaryData).intValue() <= 0 || java.lang.String.instancehelper_length(java.lang.String.valueOf(((java.lang.Integer) auxiliaryData).intValue())) > 1)
			{
				throw new global::com.dramemex.EcrPosDriver.ResponseInvalidException("Option must be greater than 0 and maximum 1 digit.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
