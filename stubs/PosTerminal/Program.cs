// Stand-in for the payment terminal that com.dramemex.EcrPosDriver talks to: a small program
// that speaks the driver's protocol over TCP (two-byte length header framing) or over a serial
// device (start marker, payload, end marker, LRC check byte). Its rule is in Session.cs.
//
//   mono PosTerminal.exe --port 5150 [--pos-id POS-0001] [--silent]
//   mono PosTerminal.exe --serial /tmp/ttyPOS [--pos-id POS-0001] [--silent]
//
// --silent accepts connections and never answers, as a terminal that hangs would.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PosTerminal
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string port = null, serial = null, posId = "POS-0001";
            var silent = false;
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = args[++i]; break;
                    case "--serial": serial = args[++i]; break;
                    case "--pos-id": posId = args[++i]; break;
                    case "--silent": silent = true; break;
                    default:
                        Console.Error.WriteLine("usage: PosTerminal (--port N | --serial PATH) [--pos-id ID] [--silent]");
                        return 2;
                }
            }
            var state = new TerminalState(posId, silent);
            if (serial != null)
            {
                // The device stays open; one session after another runs over it.
                using (var stream = new FileStream(serial, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false))
                {
                    Console.WriteLine("PosTerminal on " + serial);
                    new Session(new CharLink(stream), state).Run();
                }
                return 0;
            }
            if (port == null)
            {
                Console.Error.WriteLine("usage: PosTerminal (--port N | --serial PATH) [--pos-id ID] [--silent]");
                return 2;
            }
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
            listener.Start();
            Console.WriteLine("PosTerminal on " + listener.LocalEndpoint);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() =>
                {
                    using (client)
                        new Session(new PacketLink(client.GetStream()), state).Run();
                }) { IsBackground = true }.Start();
            }
        }
    }
}
