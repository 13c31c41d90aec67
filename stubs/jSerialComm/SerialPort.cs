// Stand-in for jSerialComm (com.fazecast.jSerialComm): the SerialPort members that the
// payment-terminal driver calls, on System.IO.Ports.SerialPort.
using System;

namespace com.fazecast.jSerialComm
{
    public sealed class SerialPort : java.lang.Object
    {
        public const int NO_PARITY = 0;
        public const int ODD_PARITY = 1;
        public const int EVEN_PARITY = 2;
        public const int MARK_PARITY = 3;
        public const int SPACE_PARITY = 4;
        public const int ONE_STOP_BIT = 1;
        public const int ONE_POINT_FIVE_STOP_BITS = 2;
        public const int TWO_STOP_BITS = 3;
        public const int TIMEOUT_NONBLOCKING = 0;

        private readonly System.IO.Ports.SerialPort _port;
        private java.io.StreamAdapter _streams;

        private SerialPort(string name)
        {
            _port = new System.IO.Ports.SerialPort(name);
        }

        /// <summary>The port by its system name or path, for example /dev/ttyS0 or COM3.</summary>
        public static SerialPort getCommPort(string portDescriptor)
        {
            return new SerialPort(portDescriptor);
        }

        public string getSystemPortName()
        {
            return _port.PortName;
        }

        /// <summary>False when the port cannot be opened.</summary>
        public bool openPort()
        {
            try
            {
                if (!_port.IsOpen)
                    _port.Open();
                _streams = new java.io.StreamAdapter(new NonBlockingStream(_port), () => _port.BytesToRead);
                return true;
            }
            catch (Exception x) when (x is System.IO.IOException || x is UnauthorizedAccessException || x is ArgumentException || x is InvalidOperationException)
            {
                return false;
            }
        }

        public bool isOpen()
        {
            return _port.IsOpen;
        }

        public bool closePort()
        {
            _port.Close();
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
                _port.Parity = (System.IO.Ports.Parity)newParity;
                return true;
            }
            catch (Exception x) when (x is System.IO.IOException || x is ArgumentException || x is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>Null while the port is not open, as jSerialComm gives.</summary>
        public java.io.InputStream getInputStream()
        {
            return _port.IsOpen ? _streams?.Input() : null;
        }

        public java.io.OutputStream getOutputStream()
        {
            return _port.IsOpen ? _streams?.Output() : null;
        }

        /// <summary>The port's stream read without waiting: what has arrived, 0 bytes when nothing has.</summary>
        private sealed class NonBlockingStream : System.IO.Stream
        {
            private readonly System.IO.Ports.SerialPort _port;

            public NonBlockingStream(System.IO.Ports.SerialPort port)
            {
                _port = port;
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
                var available = _port.BytesToRead;
                return available == 0 ? 0 : _port.Read(buffer, offset, Math.Min(count, available));
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                _port.Write(buffer, offset, count);
            }

            public override void Flush()
            {
            }

            public override void Close()
            {
                _port.Close();
                base.Close();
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
}
