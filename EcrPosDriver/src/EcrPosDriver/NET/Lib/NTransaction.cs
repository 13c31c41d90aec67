using com.dramemex.EcrPosDriver;


namespace EcrPosDriver.NET.Lib
{
    /// <summary>
    /// Wraps a native transaction created through the native factory.
    /// </summary>
    public class NTransaction
    {
        /// <summary>
        /// NTransaction native object
        /// </summary>
        private readonly Transaction _transaction;


        /// <summary>
        /// Payment amount with cents (Ex. 100 => 1$)
        /// </summary>
        public int TransactionAmount { set { _transaction.setTransactionAmount(value); } }

        /// <summary>
        /// Constructor
        /// <example>NTransaction t = new NTransaction()</example>
        /// </summary>
        /// <param name="transactionType">One of those: SALE, REVERSAL</param>
        public NTransaction(string transactionType = "SALE")
        {
            // transactionType is the name of a static property on TransactionType, e.g. "SALE". An
            // unknown name makes GetValue throw NullReferenceException.
            object transactionTypeValue = typeof(TransactionType).GetProperty(transactionType).GetValue(null, null);

            _transaction = TransactionFactory.getInstance().createTransaction((TransactionType)transactionTypeValue);
        }

        /// <summary>
        /// Get native implementation of NTransaction
        /// </summary>        
        public object GetNativeTransation()
        {
            return _transaction;
        }
    }
}
