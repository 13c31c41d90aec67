using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.dramemex.EcrPosDriver;
using Xunit;

namespace EcrPosDriver.Tests
{
    /// <summary>A pty pair from socat for the cable, the terminal stand-in on one end.</summary>
    public sealed class SerialLine : IDisposable
    {
        /// <summary>
        /// A new folder for each instance, so two lines, such as the fixture and the one
        /// APortThatDisappearsEndsTheConnection builds, never share link names.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pos-" + Guid.NewGuid().ToString("N"));
        private readonly Process _socat;
        private readonly Process _terminal;

        public SerialLine()
        {
            Directory.CreateDirectory(_dir);
            // Both ends are raw with echo off, so bytes pass through unchanged; the pos and ecr
            // links point at the two pseudo-terminals socat opens.
            _socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,ignoreeof,link={_dir}/pos pty,raw,echo=0,ignoreeof,link={_dir}/ecr") { UseShellExecute = false });
            // Waits up to 10 seconds for both links to appear; on timeout it carries on without
            // throwing, and the terminal or the connect call then fails instead.
            var end = DateTime.Now.AddSeconds(10);
            while (!(File.Exists(_dir + "/pos") && File.Exists(EcrEnd)) && DateTime.Now < end)
                Thread.Sleep(50);
            _terminal = Terminal.Start("--serial " + _dir + "/pos", Output);
            Thread.Sleep(1000);
        }

        public string EcrEnd => _dir + "/ecr";

        public StringWriter Output { get; } = new StringWriter();

        public void Dispose()
        {
            // The terminal is killed before socat, and the folder, with its links, is removed
            // last.
            foreach (var process in new[] { _terminal, _socat })
            {
                if (!process.HasExited)
                    process.Kill();
                process.Dispose();
            }
            Directory.Delete(_dir, true);
        }
    }

    public class SerialTests : IClassFixture<SerialLine>, IDisposable
    {
        private readonly SerialLine _line;
        private readonly com.dramemex.EcrPosDriver.EcrPosDriver _driver = new com.dramemex.EcrPosDriver.EcrPosDriver();
        private readonly Events _events = new Events();

        public SerialTests(SerialLine line)
        {
            _line = line;
            _driver.addEventListener(_events);
        }

        /// <summary>
        /// Disconnects only when still connected, since several tests already disconnect or never
        /// connect.
        /// </summary>
        public void Dispose()
        {
            if (_driver.isConnectedToPos())
                _driver.disconnectFromPos();
        }

        /// <summary>
        /// The dispatch is asynchronous: the result arrives later as events on _events.
        /// </summary>
        private void Sale(int amount)
        {
            var sale = TransactionFactory.getInstance().createTransaction(TransactionType.SALE);
            sale.setTransactionAmount(amount);
            _driver.dispatchTransactionAsync(sale);
        }

        [Fact]
        public void TwoSalesBackToBackAndAReportRunOverTheSerialLine()
        {
            _driver.connectToPosViaSerialPort(_line.EcrEnd, EncryptionMode.ENCRYPTION_3DES);
            Assert.Equal("POS-0001", _driver.getConnectedPosId());

            Sale(700);
            // Until consumes the events it returns, so the second Until sees only events after
            // this point. Polling isProcessingTransaction then keeps the next dispatch from
            // starting while the driver is still busy with this one.
            var events = _events.Until(EcrPosEventType.EVENT_TRANSACTION_FINISHED);
            while (_driver.isProcessingTransaction())
                Thread.Sleep(20);
            // The assertions below expect 700 to be approved and 701 to be refused.
            Sale(701);
            var second = _events.Until(EcrPosEventType.EVENT_TRANSACTION_FINISHED);
            while (_driver.isProcessingTransaction())
                Thread.Sleep(20);
            var report = _driver.getTransactionsReport();
            _driver.disconnectFromPos();

            Assert.Equal(EcrPosEventType.EVENT_NOTIFICATION_MESSAGE, events[0].getEventType());
            Assert.Equal(AuthorizationResult.APPROVAL, events[events.Length - 1].getAuthorizationResponse().getAuthorizationResult());
            Assert.Equal(AuthorizationResult.REFUSAL, second[second.Length - 1].getAuthorizationResponse().getAuthorizationResult());
            Assert.True(report.getTransactionsCount() >= 1);
            Assert.False(_driver.isConnectedToPos());
        }

        [Fact]
        public void ASilentTerminalEndsInAConnectionErrorAfterTheInactivityTimeout()
        {
            // With a timeout of 1, the driver gives up quickly on a terminal that does not answer,
            // as the test expects for amount 799.
            _driver.setDeviceInactivityTimeout(1);
            _driver.connectToPosViaSerialPort(_line.EcrEnd, EncryptionMode.ENCRYPTION_NONE);

            Sale(799);

            // Fails with a TimeoutException after 20 seconds unless a connection error whose
            // message is exactly "timeout" arrives.
            _events.Until(EcrPosEventType.EVENT_CONNECTION_ERROR, e => e.getErrorMessage() == "timeout");
        }

        [Fact]
        public void APortThatDisappearsEndsTheConnection()
        {
            // A line of its own, so tearing it down does not affect the class fixture the other
            // tests use.
            var line = new SerialLine();
            try
            {
                _driver.connectToPosViaSerialPort(line.EcrEnd, EncryptionMode.ENCRYPTION_NONE);
            }
            finally
            {
                // Disposing kills socat and deletes the links, so the port disappears under a
                // driver that is still connected.
                line.Dispose();
            }
            // Gives the driver up to 5 seconds to notice the lost port and drop the connection.
            var end = DateTime.Now.AddSeconds(5);
            while (_driver.isConnectedToPos() && DateTime.Now < end)
                Thread.Sleep(50);
            Assert.False(_driver.isConnectedToPos());
        }

        [Fact]
        public void APortThatDoesNotExistGivesTheDriversError()
        {
            // A path beside the real link that does not exist; the driver must throw its
            // ConnectionException and stay disconnected.
            Assert.Throws<ConnectionException>(() => _driver.connectToPosViaSerialPort(_line.EcrEnd + "-missing", EncryptionMode.ENCRYPTION_NONE));
            Assert.False(_driver.isConnectedToPos());
        }
    }
}
