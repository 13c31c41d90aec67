/*
 * Holds the result of a cutoff: the transaction file number, the count of transactions and a TLV
 * block, plus the two packets passed on to TrackedOperation.
 */
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	public class CutoffReport : TrackedOperation
	{
		private int transactionFileNumber;
		
		private int transactionsCount;
		
		private TlvBlock tlvBlock;
		
		/// <summary>
		/// Internal, so reports are built only inside the driver. The fields have no setters and
		/// never change after construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CutoffReport(int transactionFileNumber, int transactionsCount, TlvBlock tlvBlock, EcrPosPacket firstPacket, EcrPosPacket secondPacket) : base(firstPacket, secondPacket)
		{
			this.transactionFileNumber = transactionFileNumber;
			this.transactionsCount = transactionsCount;
			this.tlvBlock = tlvBlock;
		}
		
		public virtual int getTransactionFileNumber()
		{
			return transactionFileNumber;
		}
		
		public virtual int getTransactionsCount()
		{
			return transactionsCount;
		}
		
		public virtual TlvBlock getTlvBlock()
		{
			return tlvBlock;
		}
	}
}
