/*
 * A notification that asks the client for an amount. The amount is stored as a java.lang.Integer
 * in the inherited auxiliaryData and sent back through sendResponseInternal.
 */
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	public class DecisionAmount : NotificationMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DecisionAmount(string message, DisplayType displayType, int timeout, EcrPosDriver driver) : base(NotificationType.DECISION_AMOUNT, message, displayType, timeout, driver)
		{
			// -1 marks that no amount is set, so sendResponse fails until setAmount gives a
			// positive value. setAmount(0) is also rejected.
			auxiliaryData = new java.lang.Integer(-1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAmount(int amount)
		{
			auxiliaryData = new java.lang.Integer(amount);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendResponse()
		{
			if (((java.lang.Integer) auxiliaryData).intValue() <= 0)
			{
				throw new ResponseInvalidException("Amount must be greater than 0.");
			}
			else
			{
				sendResponseInternal();
				return ;
			}
		}
	}
}
