// Stand-in for the Java class library's java.io, java.net, java.nio.charset and java.sql as
// IKVM presents them: only what the payment-terminal driver calls, done on the .NET base
// library.
using System;
using System.Runtime.Serialization;

namespace java.io
{
    /// <summary>Java's marker interface; IKVM exposes it as Serializable.__Interface.</summary>
    public static class Serializable
    {
        public interface __Interface
        {
        }
    }

    [Serializable]
    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(System.Exception cause) : base(cause) { }
        public IOException(string message, System.Exception cause) : base(message, cause) { }
        protected IOException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class EOFException : IOException
    {
        public EOFException() { }
        public EOFException(string message) : base(message) { }
        protected EOFException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public abstract class InputStream : java.lang.Object
    {
        /// <summary>One byte 0-255, or -1 at the end.</summary>
        public abstract int read();

        public virtual int read(byte[] buffer)
        {
            return read(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// This reads at most one byte. Java's default keeps calling read() until length bytes are
        /// read or the end is reached, and it also checks the buffer bounds.
        /// </summary>
        public virtual int read(byte[] buffer, int offset, int length)
        {
            if (length == 0)
                return 0;
            var first = read();
            if (first == -1)
                return -1;
            buffer[offset] = (byte)first;
            return 1;
        }

        public virtual int available()
        {
            return 0;
        }

        public virtual void close()
        {
        }
    }

    public abstract class OutputStream : java.lang.Object
    {
        public abstract void write(int value);

        public virtual void write(byte[] buffer)
        {
            write(buffer, 0, buffer.Length);
        }

        public virtual void write(byte[] buffer, int offset, int length)
        {
            for (var i = 0; i < length; i++)
                write(buffer[offset + i]);
        }

        public virtual void flush()
        {
        }

        public virtual void close()
        {
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private readonly System.IO.MemoryStream _buffer;

        public ByteArrayOutputStream()
            : this(32)
        {
        }

        public ByteArrayOutputStream(int size)
        {
            _buffer = new System.IO.MemoryStream(size);
        }

        public override void write(int value)
        {
            _buffer.WriteByte((byte)value);
        }

        public override void write(byte[] buffer, int offset, int length)
        {
            _buffer.Write(buffer, offset, length);
        }

        public int size()
        {
            return (int)_buffer.Length;
        }

        public void reset()
        {
            _buffer.SetLength(0);
        }

        public byte[] toByteArray()
        {
            return _buffer.ToArray();
        }
    }

    /// <summary>
    /// A Java stream over a .NET stream. Failures of the .NET stream come out as the Java
    /// exceptions a socket or port would raise; a closed stream raises SocketException.
    /// </summary>
    public class StreamAdapter
    {
        private readonly System.IO.Stream _stream;
        private readonly Func<int> _available;

        public StreamAdapter(System.IO.Stream stream, Func<int> available)
        {
            _stream = stream;
            _available = available;
        }

        public InputStream Input()
        {
            return new In(this);
        }

        public OutputStream Output()
        {
            return new Out(this);
        }

        private T Call<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (System.IO.IOException x) when (x.InnerException is System.Net.Sockets.SocketException)
            {
                throw new java.net.SocketException(x.InnerException.Message, x);
            }
            catch (ObjectDisposedException x)
            {
                throw new java.net.SocketException("Socket closed", x);
            }
            catch (InvalidOperationException x)
            {
                throw new java.net.SocketException(x.Message, x);
            }
            catch (TimeoutException x)
            {
                throw new java.net.SocketTimeoutException(x.Message);
            }
            catch (System.IO.IOException x)
            {
                throw new IOException(x.Message, x);
            }
        }

        private sealed class In : InputStream
        {
            private readonly StreamAdapter _owner;

            public In(StreamAdapter owner)
            {
                _owner = owner;
            }

            public override int read()
            {
                return _owner.Call(() => _owner._stream.ReadByte());
            }

            public override int read(byte[] buffer, int offset, int length)
            {
                if (length == 0)
                    return 0;
                var count = _owner.Call(() => _owner._stream.Read(buffer, offset, length));
                return count == 0 ? -1 : count;
            }

            public override int available()
            {
                return _owner.Call(_owner._available);
            }

            public override void close()
            {
                _owner._stream.Close();
            }
        }

        private sealed class Out : OutputStream
        {
            private readonly StreamAdapter _owner;

            public Out(StreamAdapter owner)
            {
                _owner = owner;
            }

            public override void write(int value)
            {
                _owner.Call(() =>
                {
                    _owner._stream.WriteByte((byte)value);
                    return 0;
                });
            }

            public override void write(byte[] buffer, int offset, int length)
            {
                _owner.Call(() =>
                {
                    _owner._stream.Write(buffer, offset, length);
                    return 0;
                });
            }

            public override void flush()
            {
                _owner.Call(() =>
                {
                    _owner._stream.Flush();
                    return 0;
                });
            }

            public override void close()
            {
                _owner._stream.Close();
            }
        }
    }

    public class PrintStream : java.lang.Object
    {
        private readonly System.IO.TextWriter _writer;

        public PrintStream(System.IO.TextWriter writer)
        {
            _writer = writer;
        }

        /// <summary>
        /// A null text writes an empty line here, whereas Java's println prints the word null.
        /// </summary>
        public void println(string text)
        {
            _writer.WriteLine(text);
        }

        public void println(object obj)
        {
            _writer.WriteLine(java.lang.String.valueOf(obj));
        }
    }
}

namespace java.net
{
    using System.Net.Sockets;

    [Serializable]
    public class SocketException : java.io.IOException
    {
        public SocketException() { }
        public SocketException(string message) : base(message) { }
        public SocketException(string message, System.Exception cause) : base(message, cause) { }
        protected SocketException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ConnectException : SocketException
    {
        public ConnectException(string message) : base(message) { }
        protected ConnectException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// This derives directly from IOException; in Java, SocketTimeoutException extends
    /// InterruptedIOException.
    /// </summary>
    [Serializable]
    public class SocketTimeoutException : java.io.IOException
    {
        public SocketTimeoutException(string message) : base(message) { }
        protected SocketTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException(string message) : base(message) { }
        protected UnknownHostException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class InetSocketAddress : java.lang.Object
    {
        /// <summary>
        /// This only stores the host name; Java's constructor tries to resolve it at once, while
        /// here the name is resolved in Socket.connect.
        /// </summary>
        public InetSocketAddress(string hostname, int port)
        {
            if (port < 0 || port > 0xFFFF)
                throw new java.lang.IllegalArgumentException("port out of range:" + port);
            if (hostname == null)
                throw new java.lang.IllegalArgumentException("hostname can't be null");
            Host = hostname;
            Port = port;
        }

        public string Host { get; }

        public int Port { get; }
    }

    /// <summary>A TCP client socket on System.Net.Sockets.</summary>
    public class Socket : java.lang.Object
    {
        private System.Net.Sockets.Socket _socket;
        private java.io.StreamAdapter _streams;

        public Socket()
        {
        }

        public Socket(string host, int port)
        {
            connect(new InetSocketAddress(host, port), 0);
        }

        /// <summary>Connects within timeout milliseconds (0: no limit).</summary>
        public void connect(InetSocketAddress endpoint, int timeout)
        {
            // Java's connect raises SocketException when the socket is already connected or
            // closed; this one checks neither and replaces any earlier socket.
            System.Net.IPAddress[] addresses;
            try
            {
                addresses = System.Net.Dns.GetHostAddresses(endpoint.Host);
            }
            catch (System.Exception x) when (x is SocketException || x is System.Net.Sockets.SocketException || x is ArgumentException)
            {
                throw new UnknownHostException(endpoint.Host);
            }
            if (addresses.Length == 0)
                throw new UnknownHostException(endpoint.Host);
            var address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            var socket = new System.Net.Sockets.Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                var pending = socket.BeginConnect(address, endpoint.Port, null, null);
                // A negative timeout waits without limit here; Java's connect rejects it with
                // IllegalArgumentException.
                if (!pending.AsyncWaitHandle.WaitOne(timeout > 0 ? timeout : System.Threading.Timeout.Infinite))
                    throw new SocketTimeoutException("connect timed out");
                socket.EndConnect(pending);
            }
            catch (System.Net.Sockets.SocketException x)
            {
                socket.Close();
                if (x.SocketErrorCode == SocketError.ConnectionRefused)
                    throw new ConnectException("Connection refused (Connection refused)");
                if (x.SocketErrorCode == SocketError.TimedOut)
                    throw new SocketTimeoutException("connect timed out");
                throw new SocketException(x.Message, x);
            }
            catch (SocketTimeoutException)
            {
                socket.Close();
                throw;
            }
            _socket = socket;
            var stream = new NetworkStream(socket, true);
            _streams = new java.io.StreamAdapter(stream, () => _socket.Available);
        }

        public java.io.InputStream getInputStream()
        {
            if (_streams == null)
                throw new SocketException("Socket is not connected");
            // After close, this still returns a stream whose calls fail with SocketException,
            // whereas Java's getInputStream raises that exception at once.
            return _streams.Input();
        }

        public java.io.OutputStream getOutputStream()
        {
            if (_streams == null)
                throw new SocketException("Socket is not connected");
            return _streams.Output();
        }

        public void shutdownInput()
        {
            Shutdown(SocketShutdown.Receive);
        }

        public void shutdownOutput()
        {
            Shutdown(SocketShutdown.Send);
        }

        private void Shutdown(SocketShutdown how)
        {
            try
            {
                // With no socket connected this does nothing, whereas Java raises SocketException
                // with "Socket is not connected".
                _socket?.Shutdown(how);
            }
            catch (System.Exception x) when (x is System.Net.Sockets.SocketException || x is ObjectDisposedException)
            {
                throw new SocketException(x.Message, x);
            }
        }

        public void close()
        {
            _socket?.Close();
        }
    }
}

namespace java.nio.charset
{
    public sealed class Charset : java.lang.Object
    {
        internal Charset(System.Text.Encoding encoding, string name)
        {
            Encoding = encoding;
            Name = name;
        }

        public System.Text.Encoding Encoding { get; }

        public string Name { get; }

        public string name()
        {
            return Name;
        }
    }

    public static class StandardCharsets
    {
        /// <summary>Java's US-ASCII: a character outside it encodes as '?'.</summary>
        public static readonly Charset US_ASCII = new Charset(System.Text.Encoding.ASCII, "US-ASCII");
        public static readonly Charset ISO_8859_1 = new Charset(System.Text.Encoding.GetEncoding("ISO-8859-1"), "ISO-8859-1");
        public static readonly Charset UTF_8 = new Charset(new System.Text.UTF8Encoding(false), "UTF-8");
    }
}

namespace java.sql
{
    [Serializable]
    public class Timestamp : java.util.Date
    {
        public Timestamp(long millis)
            : base(millis)
        {
        }

        /// <summary>yyyy-mm-dd hh:mm:ss.f, the fraction without trailing zeros.</summary>
        public override string toString()
        {
            var local = ToLocal();
            var fraction = (local.Millisecond / 1000.0).ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture).Substring(1);
            return local.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + fraction;
        }
    }
}
