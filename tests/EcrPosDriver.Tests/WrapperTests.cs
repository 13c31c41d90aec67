using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.dramemex.EcrPosDriver;
using EcrPosDriver.NET.Lib;
using EcrPosDriver.NET.Lib.CStyle;
using Xunit;

namespace EcrPosDriver.Tests
{
    /// <summary>The .NET and C-style wrappers of 002 against the terminal stand-in.</summary>
    public class WrapperTests : IClassFixture<Terminal>
    {
        private readonly Terminal _terminal;

        public WrapperTests(Terminal terminal)
        {
            _terminal = terminal;
        }

        [Fact]
        public void AnApprovedSaleRunsThroughConnectCreateMakeAndDisconnect()
        {
            // The wrapper takes "host:port" as one string and splits it itself.
            var driver = new NEcrPosDriver("localhost:" + _terminal.Port)
                .Connect()
                .CreateTransation(new NTransaction("SALE") { TransactionAmount = 1234 })
                .MakeTransation();
            driver.Disconnect();

            Assert.False(((com.dramemex.EcrPosDriver.EcrPosDriver)driver.GetNativeDriver()).isConnectedToPos());
            Assert.Contains("-> |2810000|0|3|0000|", _terminal.Output);
        }

        [Fact]
        public void EachRefusalReachesItsExceptionAndCode()
        {
            // One driver for them all: each transaction reports its own result.
            var driver = new NEcrPosDriver("localhost:" + _terminal.Port).Connect();
            // k starts at 1, so values()[0] is used only by the closing sale. The test expects
            // amount 2000 + k to come back with result k; for example, 2003 should raise the
            // exception named after values()[3].
            for (var k = 1; k < AuthorizationResult.values().Length; k++)
            {
                var result = AuthorizationResult.values()[k];
                // The expected exception is the static field of NEcrPosException named after the
                // result; Assert.Same requires that very instance to be thrown.
                var expected = (NEcrPosException)typeof(NEcrPosException).GetField(result.name()).GetValue(null);

                var thrown = Assert.Throws<NEcrPosException>(() => driver.CreateTransation(new NTransaction("SALE") { TransactionAmount = 2000 + k }).MakeTransation());

                Assert.Same(expected, thrown);
            }
            // A final sale on the same driver must not throw, which shows the connection still
            // works after all the refusals.
            driver.CreateTransation(new NTransaction("SALE") { TransactionAmount = 2000 }).MakeTransation();
            driver.Disconnect();
        }

        [Fact]
        public void CStyleGivesZeroOrTheCodeOfAnUnreachableOrMalformedHostAndLogsTheCalls()
        {
            var logs = Path.Combine(Path.GetTempPath(), "Valdaza", "EcrPosDriver");

            int Open() => System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == _terminal.Port && c.State == System.Net.NetworkInformation.TcpState.Established);
            var open = Open();

            // 500 gives 0 and 501 gives 103, whose message is that of NEcrPosException.REFUSAL.
            Assert.Equal(0, CNcrPosDriver.CNcrPosDriver_CreateTransactionSync("localhost:" + _terminal.Port, 500));
            Assert.Equal(103, CNcrPosDriver.CNcrPosDriver_CreateTransactionSync("localhost:" + _terminal.Port, 501));
            Assert.Equal(open, Open());
            Assert.Equal(NEcrPosException.REFUSAL.Message, CNcrPosDriver.CNcrPosDriver_GetErrorMessage(103));
            // Nothing is expected to listen on port 1, so the call fails to connect and returns
            // 100.
            Assert.Equal(100, CNcrPosDriver.CNcrPosDriver_CreateTransactionSync("localhost:1", 500));
            Assert.Equal(NEcrPosException.ConnectToPosViaEthernetException.Message, CNcrPosDriver.CNcrPosDriver_GetErrorMessage(100));
            // Both malformed addresses return 400, yet GetErrorMessage(400) gives a different text
            // after each one. The message therefore comes from the latest failure, not from the
            // code: a missing port gives the array index error, and a text port gives the format
            // error.
            Assert.Equal(400, CNcrPosDriver.CNcrPosDriver_CreateTransactionSync("localhost", 500));
            Assert.Equal("Index was outside the bounds of the array.", CNcrPosDriver.CNcrPosDriver_GetErrorMessage(400));
            Assert.Equal(400, CNcrPosDriver.CNcrPosDriver_CreateTransactionSync("localhost:port", 500));
            Assert.Equal("Input string was not in a correct format.", CNcrPosDriver.CNcrPosDriver_GetErrorMessage(400));
            // A code that was never returned gives an empty string.
            Assert.Equal("", CNcrPosDriver.CNcrPosDriver_GetErrorMessage(7));

            // The newest .log file in the temp log folder has to record the call together with its
            // arguments.
            var log = new DirectoryInfo(logs).GetFiles("*.log").OrderBy(f => f.LastWriteTime).Last();
            Assert.Contains("CNcrPosDriver:CNcrPosDriver_CreateTransactionSync(localhost, 500)", File.ReadAllText(log.FullName));
        }

        [Fact]
        public void TheExampleSellsWithOnlyTheWrapperBesideIt()
        {
            // A fresh folder holding only the example and the driver assembly, so the run shows
            // that the example needs nothing else beside it.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/EcrPosSale/bin/Debug/net48/EcrPosSale.exe"), Path.Combine(dir, "EcrPosSale.exe"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EcrPosDriver.dll"), Path.Combine(dir, "EcrPosDriver.dll"));

            string Sale(int amount)
            {
                // ReadToEnd returns only when the example closes its output, which happens when it
                // exits.
                using (var sale = Process.Start(new ProcessStartInfo("mono", "EcrPosSale.exe localhost:" + _terminal.Port + " " + amount) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true }))
                    return sale.StandardOutput.ReadToEnd().Trim();
            }

            Assert.Equal("0: OK", Sale(1000));
            Assert.StartsWith("103: ", Sale(1001));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TheStartFrameCarriesEveryFieldInItsPlace()
        {
            var driver = new com.dramemex.EcrPosDriver.EcrPosDriver();
            // The native driver, without the wrapper, so that its packet history can be read.
            driver.connectToPosViaEthernet("localhost", _terminal.Port, EncryptionMode.ENCRYPTION_NONE, 5000);
            var sale = TransactionFactory.getInstance().createTransaction(TransactionType.SALE_WITH_CASHBACK);
            sale.setTransactionAmount(5000);
            sale.setCashbackAmount(1000);
            sale.setCurrencyCode("985");
            sale.setClerkId("CLERK1");
            sale.setMerchantProfileId(2);
            sale.setEcrTransactionId("4711");

            driver.dispatchTransactionAsync(sale);
            // The history is keyed by the ECR transaction id; its first packet is the start frame
            // sent, decoded here as ASCII.
            var frame = System.Text.Encoding.ASCII.GetString(((EcrPosPacket)driver.getHistory("4711").get(0)).data);
            driver.abortCurrentTransaction();
            driver.disconnectFromPos();

            // The amounts appear zero-padded to 12 digits (5000 as 000000005000, 1000 as
            // 000000001000), and merchant profile 2 appears as 02.
            Assert.Equal("|2811111|09|000|000000005000|000000001000||||985|||||||0|||CLERK1|02|||4711||||||||||||", frame);
        }

        [Fact]
        public void DecisionsRefuseToAnswerWithoutAValue()
        {
            var driver = new com.dramemex.EcrPosDriver.EcrPosDriver();
            // The driver is never connected: each decision is built only to have its sendResponse
            // rejected.
            var yesNo = NotificationMessage.createNotification(NotificationType.DECISION_YES_NO, "?", DisplayType.DISPLAY_CLERK, 30, driver).getDecisionYesNo();
            var amount = NotificationMessage.createNotification(NotificationType.DECISION_AMOUNT, "?", DisplayType.DISPLAY_CLERK, 30, driver).getDecisionAmount();
            amount.setAmount(0);
            var code = NotificationMessage.createNotification(NotificationType.DECISION_AUTHORIZATION_CODE, "?", DisplayType.DISPLAY_CLERK, 30, driver).getDecisionAuthorizationCode();
            code.setAuthorizationCode("1234567");

            // A yes/no decision with no answer set, an amount of 0, a seven-character code and a
            // barcode scan all throw ResponseInvalidException.
            Assert.Throws<ResponseInvalidException>(() => yesNo.sendResponse());
            Assert.Throws<ResponseInvalidException>(() => amount.sendResponse());
            Assert.Throws<ResponseInvalidException>(() => code.sendResponse());
            Assert.Throws<ResponseInvalidException>(() => ((BarcodeScanEvent)NotificationMessage.createNotification(NotificationType.BARCODE_SCAN, "590", DisplayType.DISPLAY_NONE, 0, driver)).sendResponse());
        }
    }
}
