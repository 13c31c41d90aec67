/*
 * A notification that asks a yes/no question. The answer is encoded in auxiliaryData as 0 for yes
 * and 1 for no, with -1 meaning unanswered.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionYesNo : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionYesNo(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_YES_NO, message, displayType, timeout, driver)
		{
			auxiliaryData = new java.lang.Integer(-1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setResponseYesOrNo(java.lang.Boolean response)
		{
			int decision;
			// True maps to 0 and false to 1, so both answers are non-negative and pass the check
			// in sendResponse.
			if (response.booleanValue())
			{
				decision = 0;
			}
			else
			{
				decision = 1;
			}
			auxiliaryData = new java.lang.Integer(decision);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// Only the -1 default fails here.
			if (((java.lang.Integer) auxiliaryData).intValue() < 0)
			{
				throw new ResponseInvalidException("Please set decision before sending response.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
