/*
 * Drives the driver end to end over TCP against the Terminal fixture, which each test reaches
 * through its Port and whose Output the tests search for the frames they expect. xUnit builds a
 * new test-class instance for each test, so every test gets a fresh driver and listener while
 * sharing one fixture terminal. Most tests follow the same order: connect, dispatch or request,
 * wait in Finished for the closing event, then check the response, history or the terminal's log.
 * The last test replaces the fixture with a TcpListener that answers by frame prefix, so it can
 * send a result the fixture would not.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using com.dramemex.EcrPosDriver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EcrPosDriver.Tests
{
    /// <summary>The driver's jobs over Ethernet against the terminal stand-in.</summary>
    public class EthernetTests : IClassFixture<Terminal>, IDisposable
    {
        private readonly Terminal _terminal;
        private readonly com.dramemex.EcrPosDriver.EcrPosDriver _driver = new com.dramemex.EcrPosDriver.EcrPosDriver();
        /// <summary>
        /// Receives every driver event; tests read them through Until and can set React to answer
        /// an event while it is being delivered.
        /// </summary>
        private readonly Events _events = new Events();

        public EthernetTests(Terminal terminal)
        {
            _terminal = terminal;
            _driver.addEventListener(_events);
        }

        /// <summary>
        /// Leaves the driver disconnected even when a test fails midway, so the next test can
        /// connect without AlreadyConnectedToPosException.
        /// </summary>
        public void Dispose()
        {
            if (_driver.isConnectedToPos())
                _driver.disconnectFromPos();
        }

        private void Connect(EncryptionMode mode)
        {
            _driver.connectToPosViaEthernet("localhost", _terminal.Port, mode, 5000);
        }

        /// <summary>
        /// Without an ecrId the transaction keeps whatever id the factory gives it; SALE is the
        /// default type.
        /// </summary>
        private static Transaction Sale(int amount, TransactionType type = null, string ecrId = null)
        {
            var transaction = TransactionFactory.getInstance().createTransaction(type ?? TransactionType.SALE);
            transaction.setTransactionAmount(amount);
            if (ecrId != null)
                transaction.setEcrTransactionId(ecrId);
            return transaction;
        }

        /// <summary>The finish event, once the driver has also dropped the transaction (it does so after telling the listeners).</summary>
        private EcrPosEvent[] Finished(EcrPosEventType type = null, Func<EcrPosEvent, bool> fits = null)
        {
            // Waits for the first event of the given type that fits, then polls the driver for up
            // to 5 s in 20 ms steps, so a test that dispatches next does not get
            // TransactionInProgressException.
            var events = _events.Until(type ?? EcrPosEventType.EVENT_TRANSACTION_FINISHED, fits);
            var end = DateTime.Now.AddSeconds(5);
            while (_driver.isProcessingTransaction() && DateTime.Now < end)
                System.Threading.Thread.Sleep(20);
            return events;
        }

        private static Tag Find(TlvBlock block, string tag)
        {
            // Single throws when the tag is missing or appears twice, so a lookup also checks that
            // the tag is unique.
            return Enumerable.Range(0, block.getTagCount()).Select(i => (Tag)block.getTags().get(i)).Single(t => t.getId().toString() == tag);
        }

        private static string Hex(TlvBlock block, string tag)
        {
            return Find(block, tag).getDataAsHexString(false);
        }

        [Theory]
        [InlineData("ENCRYPTION_NONE")]
        [InlineData("ENCRYPTION_DES")]
        [InlineData("ENCRYPTION_3DES")]
        [InlineData("ENCRYPTION_AES")]
        public void ASaleWithTrackDataIsApprovedUnderEachEncryptionMode(string mode)
        {
            Connect(EncryptionMode.valueOf(mode));
            Assert.Equal("POS-0001", _driver.getConnectedPosId());
            var sale = Sale(2500);
            sale.setTrackData(";4761739001010119=25122011143804400000?");

            _driver.dispatchTransactionAsync(sale);
            var events = Finished();

            // The events before the finish include at least one notification carrying this display
            // text.
            Assert.Contains(events, e => e.getEventType() == EcrPosEventType.EVENT_NOTIFICATION_MESSAGE && e.getNotificationMessage().getTextToDisplay() == "Zbliz lub wloz karte");
            var response = events.Last().getAuthorizationResponse();
            Assert.Equal(AuthorizationResult.APPROVAL, response.getAuthorizationResult());
            Assert.Equal(CardReadType.MAGNETIC_CARD_IN_MAGSTRIPE_READER, response.getCardReadType());
            Assert.Equal("000000002500", Hex(response.getTlvBlock(), "9F02"));
            Assert.Equal(";4761739001010119=25122011143804400000?", Find(response.getTlvBlock(), "57").getDataAsAsciiString(false));
            var history = response.getHistory();
            // Exactly two packets: the request the driver sent, starting |2811111|, and the answer
            // it got, starting |2810000|.
            Assert.Equal(2, history.size());
            Assert.StartsWith("|2811111|", System.Text.Encoding.ASCII.GetString(((EcrPosPacket)history.get(0)).data));
            Assert.StartsWith("|2810000|", System.Text.Encoding.ASCII.GetString(((EcrPosPacket)history.get(1)).data));
            Assert.False(_driver.isProcessingTransaction());

            _driver.disconnectFromPos();
            Assert.False(_driver.isConnectedToPos());
        }

        [Fact]
        public void ConnectingTwiceRefusedHostAndSilentHostGiveTheDriversErrors()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            Assert.Throws<AlreadyConnectedToPosException>(() => Connect(EncryptionMode.ENCRYPTION_NONE));
            _driver.disconnectFromPos();

            // Nothing listens on port 1 on localhost, so the connection is refused.
            Assert.Throws<ConnectionException>(() => _driver.connectToPosViaEthernet("localhost", 1, EncryptionMode.ENCRYPTION_NONE, 2000));
            using (var silent = new Terminal("--silent"))
            {
                // A response timeout of 1 makes the connect give up quickly against a terminal
                // that never answers; the driver also raises a connection-error event whose
                // message is timeout.
                _driver.setMessageResponseTimeout(1);
                Assert.Throws<ConnectionException>(() => _driver.connectToPosViaEthernet("localhost", silent.Port, EncryptionMode.ENCRYPTION_NONE, 2000));
                Finished(EcrPosEventType.EVENT_CONNECTION_ERROR, e => e.getErrorMessage() == "timeout");
                Assert.False(_driver.isConnectedToPos());
            }
            // A terminal stopped after connecting: the driver must notice the lost link by itself
            // within 5 s, polled every 50 ms.
            var closing = new Terminal();
            _driver.connectToPosViaEthernet("localhost", closing.Port, EncryptionMode.ENCRYPTION_NONE, 2000);
            closing.Dispose();
            var end = DateTime.Now.AddSeconds(5);
            while (_driver.isConnectedToPos() && DateTime.Now < end)
                System.Threading.Thread.Sleep(50);
            Assert.False(_driver.isConnectedToPos());
        }

        [Fact]
        public void AnotherTypeIsRefusedByTheAmountRule()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            _driver.dispatchTransactionAsync(Sale(1013, TransactionType.CREDIT_TRANSACTION));

            // The test expects CARD_EXPIRED for amount 1013 sent as a credit transaction.
            var response = Finished().Last().getAuthorizationResponse();

            Assert.Equal(AuthorizationResult.CARD_EXPIRED, response.getAuthorizationResult());
            Assert.Equal(CardReadType.EMV_CARD_IN_ICC_READER, response.getCardReadType());
            // The terminal logs each frame it receives with a leading arrow; the amount appears
            // padded to 12 digits.
            Assert.Contains("<- |2811111|20|000|000000001013|", _terminal.Output);
        }

        [Theory]
        [InlineData(true, "APPROVAL")]
        [InlineData(false, "REFUSAL")]
        public void AYesNoDecisionAnsweredWithSendResponseDecidesTheResult(bool yes, string result)
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            // Answers the yes/no question from inside the listener; sendResponse sends the choice
            // back, and the terminal log shows 0 for yes and 1 for no.
            _events.React = e =>
            {
                var decision = e.getNotificationMessage()?.getDecisionYesNo();
                if (decision != null)
                {
                    decision.setResponseYesOrNo(java.lang.Boolean.valueOf(yes));
                    decision.sendResponse();
                }
            };
            _driver.dispatchTransactionAsync(Sale(1097));

            var response = Finished().Last().getAuthorizationResponse();

            Assert.Equal(result, response.getAuthorizationResult().name());
            Assert.Contains("<- |2821000|01|001|" + (yes ? "0" : "1") + "|", _terminal.Output);
        }

        [Fact]
        public void AbortEndsTheTransactionInProgress()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            // A long response timeout keeps the transaction waiting, so only the abort can end it.
            _driver.setMessageResponseTimeout(10);
            _events.React = e =>
            {
                if (e.getNotificationMessage()?.getDecisionYesNo() != null)
                    new System.Threading.Thread(() => _driver.abortCurrentTransaction()).Start();
            };
            _driver.dispatchTransactionAsync(Sale(2097));

            var response = Finished().Last().getAuthorizationResponse();

            Assert.Equal(AuthorizationResult.UNABLE_TO_COMPLETE_TRANSACTION, response.getAuthorizationResult());
        }

        [Fact]
        public void DispatchRefusesWithoutConnectionWhileBusyBoundElsewhereOrInvalid()
        {
            // Checked in this order: no connection, then a null transaction, then a negative
            // amount once connected.
            Assert.Throws<NotConnectedToPosException>(() => _driver.dispatchTransactionAsync(Sale(100)));
            Assert.Throws<java.lang.IllegalArgumentException>(() => _driver.dispatchTransactionAsync(null));
            Connect(EncryptionMode.ENCRYPTION_NONE);
            _driver.setMessageResponseTimeout(10);
            Assert.Throws<TransactionInvalidException>(() => _driver.dispatchTransactionAsync(Sale(-1)));

            var busy = Sale(3097);
            _driver.dispatchTransactionAsync(busy);
            // A second dispatch is refused while one is running, whether it is the same
            // transaction or a new one.
            Assert.Throws<TransactionInProgressException>(() => _driver.dispatchTransactionAsync(busy));
            Assert.Throws<TransactionInProgressException>(() => _driver.dispatchTransactionAsync(Sale(100)));
            _driver.abortCurrentTransaction();
            // Waits for the aborted transaction to finish before a second driver connects.
            Finished();

            var other = new com.dramemex.EcrPosDriver.EcrPosDriver();
            other.connectToPosViaEthernet("localhost", _terminal.Port, EncryptionMode.ENCRYPTION_NONE, 5000);
            // A transaction already dispatched through one driver is refused by another driver,
            // even one connected to the same terminal.
            Assert.Throws<TransactionBoundToPosException>(() => other.dispatchTransactionAsync(busy));
            other.disconnectFromPos();
        }

        [Fact]
        public void AnApprovedSaleIsReversedOnceAndTheHistoryKeepsItsPackets()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            // The ECR id changes on every run, so getHistory by this id is expected to return this
            // sale's packets first.
            var sale = Sale(4200, ecrId: new Random().Next(100000, 999999).ToString());
            _driver.dispatchTransactionAsync(sale);
            Finished();

            Assert.Equal(AuthorizationResult.APPROVAL, _driver.reverseTransaction(sale).getAuthorizationResult());
            // The second reversal of the same sale is answered with
            // ORIGINAL_TRANSACTION_NOT_FOUND, so a sale is reversed only once.
            Assert.Equal(AuthorizationResult.ORIGINAL_TRANSACTION_NOT_FOUND, _driver.reverseTransaction(sale).getAuthorizationResult());

            var byId = _driver.getHistory(sale.getEcrTransactionId());
            Assert.StartsWith("|2811111|00|000|000000004200|", System.Text.Encoding.ASCII.GetString(((EcrPosPacket)byId.get(0)).data));
            // At least four packets: the sale's request and answer plus those of the reversals.
            Assert.True(byId.size() >= 4);
            var lastTwo = _driver.getHistory(2);
            // getHistory(2) gives the two newest packets in order, the reversal's last answer and
            // then the two-character packet 06.
            Assert.Equal(new[] { "|2810000|0|3|4400|", "06" }, Enumerable.Range(0, lastTwo.size()).Select(i => System.Text.Encoding.ASCII.GetString(((EcrPosPacket)lastTwo.get(i)).data)));
        }

        [Fact]
        public void TheDayIsReportedAndClosedWithItsTlvBlock()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            // Closing the day first clears transactions left by earlier tests on the shared
            // terminal, so the report then counts only this sale.
            _driver.closeBusinessDay();
            _driver.dispatchTransactionAsync(Sale(1500));
            Finished();

            var report = _driver.getTransactionsReport();
            Assert.Equal(1, report.getTransactionsCount());
            Assert.Equal("000000001500", Hex(report.getTlvBlock(), "9F02"));
            var closed = _driver.closeBusinessDay();
            // Closing gives the same transaction file number as the report taken just before it,
            // and the next report starts again at 0.
            Assert.Equal(report.getTransactionFileNumber(), closed.getTransactionFileNumber());
            Assert.Equal(1, closed.getTransactionsCount());
            Assert.Equal(0, _driver.getTransactionsReport().getTransactionsCount());
        }

        [Fact]
        public void PromptReportsGiveProfilesAndLastUploadStatus()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);

            var profiles = _driver.getMerchantProfiles();
            var upload = _driver.getLastTransactionUploadStatus();

            Assert.Equal(ReportType.MERCHANT_PROFILES_LIST, profiles.getReportType());
            // Profiles come back as one string with entries separated by semicolons.
            Assert.Equal("01 PROFIL GLOWNY;02 PROFIL DODATKOWY", profiles.getReportContents());
            Assert.Equal(ReportType.LAST_TRANSACTION_UPLOAD_STATUS, upload.getReportType());
        }

        [Fact]
        public void BarcodesAreScannedOnceAndWhileListening()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);

            var scan = _driver.scanBarcode().getBarcode();
            _driver.startBarcodeListening();
            // While listening, each scan arrives as a notification event and not as a return
            // value.
            var listened = _events.Until(EcrPosEventType.EVENT_NOTIFICATION_MESSAGE).Last().getNotificationMessage();
            _driver.stopBarcodeListening();

            Assert.Matches("^590[0-9]{10}$", scan);
            Assert.Equal(NotificationType.BARCODE_SCAN, listened.getType());
            Assert.Matches("^590[0-9]{10}$", ((BarcodeScanEvent)listened).getBarcode());
            // Stopping a second time, with no listening active, throws
            // TransactionInvalidException.
            Assert.Throws<TransactionInvalidException>(() => _driver.stopBarcodeListening());
        }

        [Fact]
        public void ASilentTransactionEndsInAConnectionErrorAfterTheResponseTimeout()
        {
            Connect(EncryptionMode.ENCRYPTION_NONE);
            _driver.setMessageResponseTimeout(1);

            _driver.dispatchTransactionAsync(Sale(1099));
            // With a response timeout of 1 the transaction ends in a connection error, and the
            // driver also drops the connection, so later requests need a new connect.
            Finished(EcrPosEventType.EVENT_CONNECTION_ERROR, e => e.getErrorMessage() == "timeout");

            Assert.False(_driver.isProcessingTransaction());
            Assert.False(_driver.isConnectedToPos());
            Assert.Throws<NotConnectedToPosException>(() => _driver.getTransactionsReport());
        }

        [Fact]
        public void AFinishFrameWithAnUnknownResultEndsTheTransactionAsAPosError()
        {
            // Port 0 lets the system choose a free port, read back later from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var terminal = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    string Receive()
                    {
                        var header = new byte[2];
                        stream.Read(header, 0, 2);
                        // The two header bytes are a big-endian payload length: bytes 0x00 and
                        // 0x16 give 22, and the loop reads until all 22 have arrived.
                        var payload = new byte[header[0] << 8 | header[1]];
                        for (var read = 0; read < payload.Length; )
                            read += stream.Read(payload, read, payload.Length - read);
                        return Encoding.ASCII.GetString(payload);
                    }
                    void Answer(string request, string payload)
                    {
                        // Frames that do not start with the awaited prefix are read and dropped.
                        while (!Receive().StartsWith(request))
                        {
                        }
                        // The reply gets the same header: the 22-byte connect reply goes out as
                        // 0x00, 0x16 followed by its text.
                        var frame = new[] { (byte)(payload.Length >> 8), (byte)payload.Length }.Concat(Encoding.ASCII.GetBytes(payload)).ToArray();
                        stream.Write(frame, 0, frame.Length);
                    }
                    // Replies to the request starting |2841011| with the POS id POS-0002, then to
                    // the sale, then to |2881211| with a result code the driver does not know.
                    Answer("|2841011|", "|2840000|0|||POS-0002|");
                    Answer("|2811111|", "|2810000|0|3|7777|");
                    Answer("|2881211|", "|2880400|0|1|0|");
                    // Waits for one more frame before closing the client, so the driver's last
                    // send is not cut off by a closed socket.
                    Receive();
                }
            });
            _driver.connectToPosViaEthernet("localhost", ((IPEndPoint)listener.LocalEndpoint).Port, EncryptionMode.ENCRYPTION_NONE, 2000);

            _driver.dispatchTransactionAsync(Sale(100));
            // The unknown result must end in a POS-error event rather than a finish.
            Finished(EcrPosEventType.EVENT_POS_ERROR);

            Assert.False(_driver.isProcessingTransaction());
            // The failed sale is not counted in the report.
            Assert.Equal(0, _driver.getTransactionsReport().getTransactionsCount());
            _driver.disconnectFromPos();
            // Waits at most 5 s for the listener task before stopping the listener.
            terminal.Wait(5000);
            listener.Stop();
        }
    }
}
