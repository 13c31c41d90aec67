using System;

namespace EcrPosDriver.NET.Lib
{
    /// <summary>
    /// Interface for NET usage
    /// </summary>
    public class NEcrPosDriver
    {
        /// <summary>
        /// Passed to the native driver inside Connect, so a change made after Connect has no
        /// effect.
        /// </summary>
        public int Timeout { get; set; } = 5000;



        /// <summary>
        /// EcrPosDriver native object
        /// </summary>
        private com.dramemex.EcrPosDriver.EcrPosDriver _driver;
        

        /// <summary>
        /// NTransaction object
        /// </summary>
        private NTransaction _transaction;

        /// <summary>
        /// Application host
        /// </summary>
        private string _host;

        /// <summary>
        /// Communication mode with terminal
        /// </summary>
        /// <remarks>ENCRYPTION_NONE, ENCRYPTION_P2PE, ENCRYPTION_P2PE_WITH_E2E</remarks>
        private string _encryptionMode;

        /// <summary>
        /// Driver type
        /// </summary>
        /// <remarks>ViaEthernet</remarks>
        private NEcrPosDriverType _type;

        /// <summary>
        /// Event dispatcher for native NEcrPosDriver
        /// </summary>
        private NEcrPosEventListener _listener;


        /// <summary>
        /// Leaves the native driver, listener and host null, so Connect and the other calls need
        /// the host constructor.
        /// </summary>
        public NEcrPosDriver()
        {

        }

        /// <summary>
        /// Constructor
        /// <example>NEcrPosDriver driver = new NEcrPosDriver(host:host, encryptionMode:"ENCRYPTION_NONE")</example>
        /// </summary>
        /// <param name="host">Contain host and port in format ip:port ex. "192.168.0.0:8085" </param>
        /// <param name="encryptionMode">One of those: ENCRYPTION_NONE, ENCRYPTION_P2PE, ENCRYPTION_P2PE_WITH_E2E</param>
        public NEcrPosDriver(string host, string encryptionMode = "ENCRYPTION_NONE")
        {
            Logger.WriteLine($"NEcrPosDriver:Constructor({host}, {encryptionMode})");


            _driver = new com.dramemex.EcrPosDriver.EcrPosDriver();
            _listener = new NEcrPosEventListener();

            // Registered before any dispatch, because MakeTransation waits on this listener's
            // IsFinished and Error.
            _driver.addEventListener(_listener);

            _encryptionMode = encryptionMode;
            _host = host;
            _type = NEcrPosDriverType.ViaEthernet;
        }

        /// <summary>
        /// Connect into terminal
        /// </summary>
        public NEcrPosDriver Connect()
        {
            Logger.WriteLine("NEcrPosDriver:Connect()");

            switch (_type)
            {
                case NEcrPosDriverType.ViaEthernet:

                    // Host must be "ip:port". A missing port throws IndexOutOfRangeException and a
                    // non-numeric port throws FormatException, and neither becomes an
                    // NEcrPosException.
                    string[] connectionProperties = _host.Split(':');
                    // encryptionMode is the name of a static property on EncryptionMode. For an
                    // unknown name GetProperty returns null and GetValue throws
                    // NullReferenceException.
                    object encryptionModeValue = typeof(com.dramemex.EcrPosDriver.EncryptionMode).GetProperty(_encryptionMode).GetValue(null, null);

                    try
                    {
                        _driver.connectToPosViaEthernet(connectionProperties[0], int.Parse(connectionProperties[1]), (com.dramemex.EcrPosDriver.EncryptionMode)encryptionModeValue, Timeout);
                    }
                    catch (com.dramemex.EcrPosDriver.ConnectionException)
                    {
                        throw NEcrPosException.ConnectToPosViaEthernetException;
                    }

                    // The connect call can return without throwing and still leave no connection,
                    // so the state is checked and reported with the same error (code 100).
                    if (!_driver.isConnectedToPos())
                    {
                        throw NEcrPosException.ConnectToPosViaEthernetException;
                    }

                    break;
            }

            return this;
        }


        /// <summary>
        /// Create transaction wchich should be done
        /// </summary>
        /// <param name="transaction"></param>
        public NEcrPosDriver CreateTransation(NTransaction transaction)
        {
            Logger.WriteLine($"NEcrPosDriver:CreateTransation({transaction})");

            _transaction = transaction; return this;
        }


        /// <summary>
        /// Make transaction and wait for sys event
        /// </summary>
        public NEcrPosDriver MakeTransation()
        {
            Logger.WriteLine("NEcrPosDriver:MakeTransation()");

            if (_transaction == null)
            {
                throw NEcrPosException.TransactionNotExist;
            }

            var transaction = (com.dramemex.EcrPosDriver.Transaction)_transaction.GetNativeTransation();
            // Validated before dispatch, so an invalid transaction fails here, before anything is
            // sent to the terminal.
            transaction.validate();

            // The listener still holds the outcome of an earlier transaction on this driver.
            _listener.Error = null;
            _listener.IsFinished = false;

            //Dispatch transaction through EcrPosDriver
            _driver.dispatchTransactionAsync(transaction);

            //Wait for sysEvent or exception
            while (_driver.isProcessingTransaction() && !_listener.IsFinished)
            {
                // Polls every 150 ms. The wait ends when the driver stops processing or the
                // listener has seen a finishing event, and it has no overall time limit.
                System.Threading.Thread.Sleep(150);
            }

            // An Error set by the listener is rethrown. A null Error means the transaction was
            // accepted.
            if(_listener.Error != null)
            {
                throw _listener.Error;
            }

            return this;
        }


        /// <summary>
        /// Get the native driver
        /// </summary>   
        public object GetNativeDriver()
        {
            return _driver;
        }

        /// <summary>
        /// Disconnect from terminal via Ethernet
        /// </summary>
        public void Disconnect()
        {
            Logger.WriteLine("NEcrPosDriver:Disconnect()");

            _driver.disconnectFromPos();
        }
    }
}
