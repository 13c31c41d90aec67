/*
 * A notification that asks the client to pick a numbered option. The choice is stored in
 * auxiliaryData, with -1 meaning none is chosen yet.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionChooseOption : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionChooseOption(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_CHOOSE_OPTION, message, displayType, timeout, driver)
		{
			auxiliaryData = new java.lang.Integer(-1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setChoosenOption(int option)
		{
			// No range check here; an out-of-range value fails only when sendResponse runs.
			auxiliaryData = new java.lang.Integer(option);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// Accepts only 1 to 9: positive and a single decimal digit. So setChoosenOption(10)
			// gives "10", length 2, and sendResponse throws.
			if (((java.lang.Integer) auxiliaryData).intValue() <= 0 || java.lang.String.instancehelper_length(java.lang.String.valueOf(((java.lang.Integer) auxiliaryData).intValue())) > 1)
			{
				throw new ResponseInvalidException("Option must be greater than 0 and maximum 1 digit.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
