/*
 * A notification that asks which merchant profile to use. The chosen number is stored in
 * auxiliaryData, and the -1 default means nothing is chosen yet, which fails validation.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	
	public class DecisionChooseMerchantProfile : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionChooseMerchantProfile(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_CHOOSE_MERCHANT_PROFILE, message, displayType, timeout, driver)
		{
			auxiliaryData = new java.lang.Integer(-1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setChoosenMerchantProfile(int profile)
		{
			auxiliaryData = new java.lang.Integer(profile);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			// Accepts only 1 to 99: the value must be positive and its decimal text at most two
			// characters. So 100 (three characters as "100") throws ResponseInvalidException, and
			// so does 0.
			if (((java.lang.Integer) auxiliaryData).intValue() <= 0 || java.lang.String.instancehelper_length(java.lang.String.valueOf(((java.lang.Integer) auxiliaryData).intValue())) > 2)
			{
				throw new ResponseInvalidException("Profile must be greater than 0 and maximum 2 digits.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
