/*
 * Opens a serial port through jSerialComm and wraps it in a SerialSocket, which then carries
 * EcrPosPacket objects both ways. The socket field is the only connection state: it is null until
 * connect succeeds and null again after disconnect. Call connect before send or receive, since
 * both throw NetworkException while no socket exists.
 */
using java.io;

namespace com.dramemex.EcrPosDriver
{
	internal class SerialConnection : System.Object, IConnection
	{
		private SerialSocket socket;
		public const byte STX = 2;
		public const byte ETX = 3;
		public const byte EOT = 4;
		public const byte ACK = 6;
		public const byte NAK = 21;
		public const byte DLE = 16;
		private readonly string port;
		private readonly int baudRate;
		private readonly int dataBits;
		private readonly int stopBits;
		private readonly int parity;

		public SerialConnection(string port, int baudRate, int dataBits, int stopBits, int parity)
		{
			this.port = port;
			this.baudRate = baudRate;
			this.dataBits = dataBits;
			this.stopBits = stopBits;
			this.parity = parity;
		}

		public virtual IConnection.ConnectionType getType()
		{
			return IConnection.ConnectionType.CHAR;
		}

		public virtual void connect()
		{
			if (this.socket == null)
			{
				com.fazecast.jSerialComm.SerialPort serialPort = com.fazecast.jSerialComm.SerialPort.getCommPort(this.port);
				if (!serialPort.openPort())
				{
					throw new IOException("Cannot open the serial port.");
				}
				serialPort.setComPortTimeouts(0, 0, 0);
				serialPort.setComPortParameters(this.baudRate, this.dataBits, this.stopBits, this.parity);
				try
				{
					// If the SerialSocket cannot be built, the port is closed again, so it is not
					// left open with no socket; the field stays null and connect can be retried.
					this.socket = new SerialSocket(serialPort);
				}
				catch (IOException ex)
				{
					serialPort.closePort();
					throw new IOException(ex);
				}
			}
			else
			{
				// Each instance holds one open port, so a second connect fails until disconnect
				// runs.
				throw new IOException("Cannot connect to more than one host at a time.");
			}
		}

		public virtual void disconnect()
		{
			if (this.socket != null)
			{
				this.socket.close();
				// Clearing the field makes isConnected report false and lets connect open the port
				// again.
				this.socket = null;
			}
		}

		public virtual bool isConnected()
		{
			// A socket that exists but is no longer running still counts as disconnected.
			return this.socket != null && this.socket.isRunning().booleanValue();
		}

		public virtual void send(EcrPosPacket packet)
		{
			if (this.socket != null)
			{
				// While connected, a null packet is skipped without error; with no socket, even a
				// null packet throws.
				if (packet != null)
				{
					this.socket.send(packet);
				}
			}
			else
			{
				throw new NetworkException("Connection closed.");
			}
		}

		public virtual EcrPosPacket receive()
		{
			if (this.socket != null)
			{
				return this.socket.receive();
			}
			throw new NetworkException("Connection closed.");
		}
	}
}
