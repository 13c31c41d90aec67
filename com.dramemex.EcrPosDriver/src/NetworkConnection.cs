/*
 * Opens a TCP link to one host and port and hands the socket to NetworkSocket, which sends and
 * receives EcrPosPacket objects. The socket field is the whole connection state: connect sets it,
 * disconnect closes and clears it, and send and receive raise NetworkException while it is null.
 */
using java.io;

namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// Link to a terminal over TCP: a java.net.Socket run by NetworkSocket, with PACKET framing.
	/// </summary>
	internal class NetworkConnection : System.Object, IConnection
	{
		private NetworkSocket socket;

		private readonly string host;

		private readonly int port;

		// Connect timeout in milliseconds; 0 waits without limit.
		private readonly int timeout;

		public NetworkConnection(string host, int port, int timeout)
		{
			this.host = host;
			this.port = port;
			this.timeout = timeout;
		}

		public virtual IConnection.ConnectionType getType()
		{
			return IConnection.ConnectionType.PACKET;
		}

		public virtual void connect()
		{
			// A second connect without a disconnect fails, so the first link is never dropped
			// silently.
			if (this.socket != null)
			{
				throw new IOException("Cannot connect to more than one host at a time.");
			}
			java.net.Socket tcpSocket = new java.net.Socket();
			tcpSocket.connect(new java.net.InetSocketAddress(this.host, this.port), this.timeout);
			try
			{
				this.socket = new NetworkSocket(tcpSocket);
			}
			catch (IOException ex)
			{
				// If NetworkSocket cannot take over the socket, the TCP socket is closed so it
				// does not stay open, and the field stays null.
				tcpSocket.close();
				throw new IOException(ex);
			}
		}

		public virtual void disconnect()
		{
			if (this.socket != null)
			{
				this.socket.close();
				this.socket = null;
			}
		}

		public virtual bool isConnected()
		{
			// Both a socket object and NetworkSocket reporting it as running are needed to count
			// as connected.
			return this.socket != null && this.socket.isRunning().booleanValue();
		}

		public virtual void send(EcrPosPacket packet)
		{
			if (this.socket == null)
			{
				throw new NetworkException("Connection closed.");
			}
			// A null packet is skipped without an error.
			if (packet != null)
			{
				this.socket.send(packet);
			}
		}

		public virtual EcrPosPacket receive()
		{
			if (this.socket == null)
			{
				throw new NetworkException("Connection closed.");
			}
			return this.socket.receive();
		}
	}
}
