// Stand-in for jSerialComm (com.fazecast.jSerialComm): the SerialPort members that the
// payment-terminal driver calls, on System.IO.Ports.SerialPort, and the SerialPortIOException
// that a read raises once the port has gone.
using System;

namespace com.fazecast.jSerialComm
{
    public sealed class SerialPort : java.lang.Object
    {
        public const int ONE_POINT_FIVE_STOP_BITS = 2;
        public const int TWO_STOP_BITS = 3;
        public const int TIMEOUT_NONBLOCKING = 0;

        private readonly System.IO.Ports.SerialPort _port;
        private readonly java.io.StreamAdapter _streams;
        private readonly Device _device;

        private SerialPort(string name)
        {
            _port = new System.IO.Ports.SerialPort(name);
            _device = new Device(_port);
            _streams = new java.io.StreamAdapter(_device, () => _device.Available);
        }

        /// <summary>The port by its system name or path, for example /dev/ttyS0 or COM3.</summary>
        public static SerialPort getCommPort(string portDescriptor)
        {
            return new SerialPort(portDescriptor);
        }

        /// <summary>False when the port cannot be opened.</summary>
        public bool openPort()
        {
            try
            {
                _device.Open();
                return true;
            }
            catch (Exception x) when (x is System.IO.IOException || x is UnauthorizedAccessException || x is ArgumentException || x is InvalidOperationException)
            {
                return false;
            }
        }

        public bool closePort()
        {
            _device.Close();
            return true;
        }

        /// <summary>Only the non-blocking mode is used: a read returns what has arrived, maybe nothing.</summary>
        public bool setComPortTimeouts(int newTimeoutMode, int newReadTimeout, int newWriteTimeout)
        {
            return newTimeoutMode == TIMEOUT_NONBLOCKING;
        }

        public bool setComPortParameters(int newBaudRate, int newDataBits, int newStopBits, int newParity)
        {
            try
            {
                _port.BaudRate = newBaudRate;
                _port.DataBits = newDataBits;
                _port.StopBits = newStopBits == TWO_STOP_BITS ? System.IO.Ports.StopBits.Two
                    : newStopBits == ONE_POINT_FIVE_STOP_BITS ? System.IO.Ports.StopBits.OnePointFive
                    : System.IO.Ports.StopBits.One;
                // jSerialComm numbers parity as System.IO.Ports does: none, odd, even, mark, space.
                _port.Parity = (System.IO.Ports.Parity)newParity;
                return true;
            }
            catch (Exception x) when (x is System.IO.IOException || x is ArgumentException || x is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>The port's streams; on a port that is not open they raise IOException.</summary>
        public java.io.InputStream getInputStream()
        {
            return _streams.Input();
        }

        public java.io.OutputStream getOutputStream()
        {
            return _streams.Output();
        }

        /// <summary>
        /// The port's bytes, read without waiting: what has arrived, 0 bytes when nothing has. A
        /// pseudo-terminal (no modem-control lines, which System.IO.Ports sets on open) is opened
        /// as a plain device whose bytes a background reader collects.
        /// </summary>
        private sealed class Device : System.IO.Stream
        {
            private readonly System.IO.Ports.SerialPort _port;
            private readonly System.Collections.Generic.Queue<byte> _received = new System.Collections.Generic.Queue<byte>();
            private volatile System.IO.FileStream _pty;
            private volatile bool _gone;

            public Device(System.IO.Ports.SerialPort port)
            {
                _port = port;
            }

            public bool IsOpen => _port.IsOpen || _pty != null;

            public int Available
            {
                get
                {
                    if (_pty == null)
                        return _port.BytesToRead;
                    lock (_received)
                        return _received.Count;
                }
            }

            public void Open()
            {
                if (IsOpen)
                    return;
                try
                {
                    _port.Open();
                }
                catch (System.IO.IOException) when (System.IO.File.Exists(_port.PortName))
                {
                    var pty = new System.IO.FileStream(_port.PortName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 1);
                    _pty = pty;
                    _gone = false;
                    new System.Threading.Thread(() =>
                    {
                        // A read still waiting when the device closes would take the bytes meant
                        // for the next opening of the same device, so it reads only what poll
                        // says has arrived, while this opening lasts. One read goes in whole.
                        var ready = new PollFd { Fd = pty.SafeFileHandle.DangerousGetHandle().ToInt32(), Events = 1 };
                        var buffer = new byte[4096];
                        try
                        {
                            while (_pty == pty)
                            {
                                if (poll(ref ready, 1, 100) <= 0 || _pty != pty)
                                    continue;
                                var count = pty.Read(buffer, 0, buffer.Length);
                                if (count <= 0)
                                    break;
                                lock (_received)
                                    for (var i = 0; i < count; i++)
                                        _received.Enqueue(buffer[i]);
                            }
                        }
                        catch (Exception x) when (x is System.IO.IOException || x is ObjectDisposedException)
                        {
                        }
                        // The other end went away (the device hung up) while this opening lasted.
                        _gone = _pty == pty;
                    }) { IsBackground = true }.Start();
                }
            }

            public override bool CanRead => true;

            public override bool CanSeek => false;

            public override bool CanWrite => true;

            public override long Length => throw new NotSupportedException();

            public override long Position
            {
                get => throw new NotSupportedException();
                set => throw new NotSupportedException();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                CheckOpen();
                if (_pty == null)
                {
                    try
                    {
                        var available = _port.BytesToRead;
                        return available == 0 ? 0 : _port.Read(buffer, offset, Math.Min(count, available));
                    }
                    catch (System.IO.IOException x)
                    {
                        throw new SerialPortIOException(x.Message);
                    }
                }
                var read = 0;
                lock (_received)
                    while (read < count && _received.Count > 0)
                        buffer[offset + read++] = _received.Dequeue();
                if (read == 0 && _gone)
                    throw new SerialPortIOException("The port has been disconnected.");
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                CheckOpen();
                if (_pty == null)
                    _port.Write(buffer, offset, count);
                else
                    _pty.Write(buffer, offset, count);
            }

            public override void Flush()
            {
                CheckOpen();
                _pty?.Flush();
            }

            public override void Close()
            {
                _port.Close();
                _pty?.Dispose();
                _pty = null;
            }

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
            private struct PollFd
            {
                public int Fd;
                public short Events;
                public short Revents;
            }

            [System.Runtime.InteropServices.DllImport("libc")]
            private static extern int poll(ref PollFd fds, uint count, int timeout);

            private void CheckOpen()
            {
                if (!IsOpen)
                    throw new InvalidOperationException("The port is not open.");
            }

            public override long Seek(long offset, System.IO.SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>A read or write on a port that has been closed or has disappeared.</summary>
    public class SerialPortIOException : java.io.IOException
    {
        public SerialPortIOException(string message) : base(message) { }
    }
}
