using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;


namespace EcrPosDriver.NET.Lib.CStyle
{
    /// <summary>
    /// Driver on CStyle
    /// </summary>
    public class CNcrPosDriver
    {
        /// <summary>
        /// Exception list
        /// </summary>
        private static readonly List<NEcrPosException> exceptions = new List<NEcrPosException>();

        /// <summary>
        /// Dispatch transaction throught driver
        /// </summary>
        /// <param name="host">IP and PORT: {host}:{port}</param>
        /// <param name="amount">Transaction amount</param>
        /// <returns></returns>
        public static int CNcrPosDriver_CreateTransactionSync([MarshalAs(UnmanagedType.LPStr)] string host, int amount)
        {
            // Runs a whole sale: connect, set the amount, dispatch and wait. Returns 0 on success,
            // the NEcrPosException code on a known failure, or 400 for any other exception, and
            // keeps the message for CNcrPosDriver_GetErrorMessage.
            Logger.WriteLine($"CNcrPosDriver:CNcrPosDriver_CreateTransactionSync({host}, {amount})");

            NEcrPosDriver driver = null;

            try
            {
                // driver is assigned once connected, so finally disconnects after a failed sale too.
                driver =  new NEcrPosDriver(host)
                    .Connect();
                driver.CreateTransation(new NTransaction("SALE") { TransactionAmount = amount})
                    .MakeTransation();            
            }
            catch(NEcrPosException ex)
            {
                Logger.WriteLine($"[NEcrPosException]CNcrPosDriver:CNcrPosDriver_CreateTransactionSync({ex.Message})");

                //Save exception for read error msq
                exceptions.RemoveAll(e => e.ErrorCode == ex.ErrorCode);
                exceptions.Add(ex);

                return ex.ErrorCode;   
            }
            catch(Exception ex)
            {
                Logger.WriteLine($"[Exception]CNcrPosDriver:CNcrPosDriver_CreateTransactionSync({ex.Message})");

                //Save exception for read error msq
                exceptions.RemoveAll(e => e.ErrorCode == 400);
                exceptions.Add(new NEcrPosException(ex.Message, code: 400));

                return 400;
            }
            finally
            {
                // A link that the terminal or a timeout has already closed needs no disconnect.
                if(driver != null && ((com.dramemex.EcrPosDriver.EcrPosDriver)driver.GetNativeDriver()).isConnectedToPos())
                {
                    driver.Disconnect();
                }
            }

            return 0;
        }

        /// <summary>
        /// Get error message by code (All error are saving into exceptions list)
        /// </summary>
        /// <param name="code">Error code</param>
        /// <returns>Error message or empty string if record was not found</returns>
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static string CNcrPosDriver_GetErrorMessage(int code)
        {
            Logger.WriteLine($"CNcrPosDriver:CNcrPosDriver_GetErrorMessage({code})");

            // Returns the recorded exception with this code; each failure replaces the one before
            // it with the same code, so this is the latest.
            NEcrPosException exception = exceptions.Where(e => e.ErrorCode == code).FirstOrDefault();

            if(exception != null)
            {
                return exception.Message;
            }

            // Returned when no failure with this code has been recorded.
            return "";
        }
    }
}
