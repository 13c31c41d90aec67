// Stand-in for the payment terminal: the two framings of its links.
using System;
using System.IO;
using System.Text;

namespace PosTerminal
{
    /// <summary>A link that carries text payloads; Receive gives null when the link is closed.</summary>
    internal abstract class Link
    {
        private readonly object _sendLock = new object();

        protected Link(Stream stream)
        {
            Stream = stream;
        }

        protected Stream Stream { get; }

        public abstract string Receive();

        protected abstract byte[] Frame(byte[] payload);

        /// <summary>Sends the payload; a link the driver has closed drops it.</summary>
        public void Send(string payload)
        {
            lock (_sendLock)
            {
                var frame = Frame(Encoding.ASCII.GetBytes(payload));
                try
                {
                    Stream.Write(frame, 0, frame.Length);
                    Stream.Flush();
                }
                catch (Exception x) when (x is IOException || x is ObjectDisposedException)
                {
                    Console.WriteLine("-- link closed, not sent: " + payload);
                    return;
                }
                Console.WriteLine("-> " + payload);
                Pause();
            }
        }

        /// <summary>Time the other side needs to take one frame before the next.</summary>
        protected virtual void Pause()
        {
        }

        protected int ReadByte()
        {
            try
            {
                return Stream.ReadByte();
            }
            catch (IOException)
            {
                return -1;
            }
            catch (ObjectDisposedException)
            {
                return -1;
            }
        }
    }

    /// <summary>Frames with a two-byte big-endian length header (TCP).</summary>
    internal sealed class PacketLink : Link
    {
        public PacketLink(Stream stream)
            : base(stream)
        {
        }

        public override string Receive()
        {
            int high = ReadByte(), low = ReadByte();
            if (high < 0 || low < 0)
                return null;
            var payload = new byte[high << 8 | low];
            for (var i = 0; i < payload.Length; i++)
            {
                var b = ReadByte();
                if (b < 0)
                    return null;
                payload[i] = (byte)b;
            }
            return Encoding.ASCII.GetString(payload);
        }

        protected override byte[] Frame(byte[] payload)
        {
            var frame = new byte[payload.Length + 2];
            frame[0] = (byte)(payload.Length >> 8);
            frame[1] = (byte)payload.Length;
            payload.CopyTo(frame, 2);
            return frame;
        }
    }

    /// <summary>
    /// Frames of start marker (STX), payload, end marker (ETX) and a check byte, the XOR of
    /// payload and end marker (serial). A one-byte payload goes bare.
    /// </summary>
    internal sealed class CharLink : Link
    {
        private const byte Stx = 2, Etx = 3;

        public CharLink(Stream stream)
            : base(stream)
        {
        }

        public override string Receive()
        {
            while (true)
            {
                var first = ReadByte();
                if (first < 0)
                    return null;
                if (first != Stx)
                    return ((char)first).ToString();
                var payload = new MemoryStream();
                int b;
                while ((b = ReadByte()) != Etx)
                {
                    if (b < 0)
                        return null;
                    payload.WriteByte((byte)b);
                }
                var check = ReadByte();
                var bytes = payload.ToArray();
                if (check == Lrc(bytes))
                    return Encoding.ASCII.GetString(bytes);
                Console.WriteLine("<- frame with a wrong check byte dropped");
            }
        }

        protected override byte[] Frame(byte[] payload)
        {
            if (payload.Length == 1)
                return payload;
            var frame = new byte[payload.Length + 3];
            frame[0] = Stx;
            payload.CopyTo(frame, 1);
            frame[frame.Length - 2] = Etx;
            frame[frame.Length - 1] = Lrc(payload);
            return frame;
        }

        /// <summary>The driver reads the port every 100 ms and takes what it finds as one frame.</summary>
        protected override void Pause()
        {
            System.Threading.Thread.Sleep(250);
        }

        private static byte Lrc(byte[] payload)
        {
            byte lrc = Etx;
            foreach (var b in payload)
                lrc ^= b;
            return lrc;
        }
    }
}
