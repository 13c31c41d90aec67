/*
 * Wraps a connected socket in two background threads that move EcrPosPacket objects. A reader
 * thread parses incoming bytes into packets and queues them for receive(), and a writer thread
 * writes out, wrapped, the packets that send() queues. Each queue has its own lock, and the
 * volatile running flag ends both loops. close() shuts down from the caller's side and first
 * writes any outgoing packets still queued. On end of stream or a socket error, the reader or
 * writer instead starts SocketCleanup, which discards pending output.
 */
namespace com.dramemex.EcrPosDriver
{
	using java.lang;
	using java.util;
	using java.util.concurrent.locks;
	using java.io;
	using java.net;

	internal class NetworkSocket : Object
	{
		private Socket socket;
		private ArrayDeque packetsIn;
		private ArrayDeque packetsOut;
		private OutputStream outputStream;
		private InputStream inputStream;
		private readonly Lock lockIn;
		private readonly Lock lockOut;
		private Thread threadIn;
		private Thread threadOut;
		private NetworkSocket.SocketReader socketReader;
		private NetworkSocket.SocketWriter socketWriter;
		/// <summary>
		/// Volatile because the caller and both worker threads read it without holding a lock.
		/// </summary>
		private volatile bool running;
		/// <summary>
		/// Set only by SocketCleanup, so that the writer drops its queued packets instead of
		/// writing them to a socket that is being closed.
		/// </summary>
		private volatile bool forceStop;

		internal NetworkSocket(java.net.Socket socket)
		{
			if (socket == null)
			{
				throw new IOException("Passed socket is null.");
			}
			this.socket = socket;
			packetsIn = new ArrayDeque(8);
			packetsOut = new ArrayDeque(8);
			outputStream = socket.getOutputStream();
			outputStream.flush();
			inputStream = socket.getInputStream();
			lockIn = new ReentrantLock();
			lockOut = new ReentrantLock();
			socketReader = new NetworkSocket.SocketReader(this);
			socketWriter = new NetworkSocket.SocketWriter(this);
			// Must be true before the threads start, or both run loops would exit at once.
			running = true;
			forceStop = false;
			threadIn = new Thread(socketReader, "Socket Reader Thread");
			threadOut = new Thread(socketWriter, "Socket Writer Thread");
			threadIn.start();
			threadOut.start();
		}

		/// <summary>
		/// Joins the writer first so it no longer touches packetsOut or the stream, then writes
		/// leftovers with errors ignored. Once running is false, later calls do nothing, including
		/// calls made after SocketCleanup has run.
		/// </summary>
		internal virtual void close()
		{
			if (running)
			{
				running = false;
				threadIn.interrupt();
				threadOut.interrupt();
				try
				{
					threadOut.join();
				}
				catch (InterruptedException)
				{
				}
				lockOut.@lock();
				try
				{
					while (!packetsOut.isEmpty())
					{
						EcrPosPacket p = (EcrPosPacket)packetsOut.removeFirst();
						try
						{
							outputStream.write(p.wrap(IConnection.ConnectionType.PACKET));
						}
						catch (IOException)
						{
						}
					}
				}
				finally
				{
					lockOut.unlock();
				}
				try
				{
					outputStream.flush();
				}
				catch (IOException)
				{
				}
				try
				{
					inputStream.close();
				}
				catch (IOException)
				{
				}
				try
				{
					outputStream.close();
				}
				catch (IOException)
				{
				}
				try
				{
					socket.shutdownInput();
				}
				catch (IOException)
				{
				}
				try
				{
					socket.shutdownOutput();
				}
				catch (IOException)
				{
				}
				try
				{
					socket.close();
				}
				catch (IOException)
				{
				}
				try
				{
					// The reader is joined only after the socket is closed, because closing is
					// what makes a blocked read return.
					threadIn.join();
				}
				catch (InterruptedException)
				{
				}
				packetsOut.clear();
				threadIn = null;
				threadOut = null;
				socketReader = null;
				socketWriter = null;
			}
		}

		internal virtual java.lang.Boolean isRunning()
		{
			return Boolean.valueOf(running);
		}

		/// <summary>
		/// Only queues the packet; the writer sends it on its next pass, at most about 250 ms
		/// later. A null packet is ignored.
		/// </summary>
		internal virtual void send(EcrPosPacket packet)
		{
			if (!running)
			{
				throw new NetworkException("Connection closed.");
			}
			if (packet == null)
			{
				return;
			}
			lockOut.@lock();
			try
			{
				packetsOut.add(packet);
			}
			finally
			{
				lockOut.unlock();
			}
		}

		/// <summary>
		/// Never blocks and returns null when the queue is empty. After the connection stops,
		/// packets already queued are still handed out one by one before it throws.
		/// </summary>
		internal virtual EcrPosPacket receive()
		{
			EcrPosPacket result = null;
			lockIn.@lock();
			try
			{
				if (!packetsIn.isEmpty())
				{
					result = (EcrPosPacket)packetsIn.removeFirst();
				}
			}
			finally
			{
				lockIn.unlock();
			}
			if (!running && result == null)
			{
				throw new NetworkException("Connection closed.");
			}
			return result;
		}

		/// <summary>
		/// Runs on its own thread because it joins both workers, and the worker that starts it
		/// could not join itself.
		/// </summary>
		internal class SocketCleanup : Object, Runnable
		{
			private readonly NetworkSocket owner;

			internal SocketCleanup(NetworkSocket owner)
			{
				this.owner = owner;
			}

			public virtual void run()
			{
				owner.forceStop = true;
				owner.threadIn.interrupt();
				owner.threadOut.interrupt();
				try
				{
					owner.socket.shutdownInput();
				}
				catch (IOException)
				{
				}
				try
				{
					owner.socket.shutdownOutput();
				}
				catch (IOException)
				{
				}
				try
				{
					owner.socket.close();
				}
				catch (IOException)
				{
				}
				try
				{
					owner.outputStream.close();
				}
				catch (IOException)
				{
				}
				try
				{
					owner.inputStream.close();
				}
				catch (IOException)
				{
				}
				try
				{
					owner.threadIn.join();
				}
				catch (InterruptedException)
				{
				}
				try
				{
					owner.threadOut.join();
				}
				catch (InterruptedException)
				{
				}
				owner.packetsOut.clear();
				owner.threadIn = null;
				owner.threadOut = null;
				owner.socketReader = null;
				owner.socketWriter = null;
			}
		}

		internal class SocketReader : Object, Runnable
		{
			private readonly NetworkSocket owner;

			internal SocketReader(NetworkSocket owner)
			{
				this.owner = owner;
			}

			public virtual void run()
			{
				// Kept across loop passes so the bytes of a partly received packet carry over to
				// the next read.
				ByteArrayOutputStream buffer = new ByteArrayOutputStream(16384);
				while (owner.running)
				{
					bool disconnected = false;
					try
					{
						byte[] tempBuf = new byte[4096];
						int numRead;
						// Keeps reading while more bytes are already available, so a burst that
						// arrives in several chunks is parsed as a whole. End of stream means the
						// peer has closed the connection.
						do
						{
							if ((numRead = owner.inputStream.read(tempBuf)) == -1)
							{
								disconnected = true;
								break;
							}
							buffer.write(tempBuf, 0, numRead);
						}
						while (owner.inputStream.available() > 0);

						// Each pass parses a packet from the start of the buffer. A parse failure
						// discards the whole buffer, including any bytes that follow the bad
						// packet.
						while (buffer.size() > 2)
						{
							EcrPosPacket packet;
							try
							{
								packet = new EcrPosPacket(IConnection.ConnectionType.PACKET, buffer.toByteArray());
							}
							catch (IllegalArgumentException iae)
							{
								java.lang.System.@out.println(new StringBuilder().append("packet parse failed: ").append(iae.getMessage()).toString());
								buffer.reset();
								break;
							}
							if (packet != null)
							{
								// Bytes consumed are the wrapping overhead plus the payload. For
								// example, with an overhead of 5, a payload of 10 and 20 buffered
								// bytes, 15 bytes are consumed and the last 5 move to the front.
								int length = EcrPosPacket.getPacketWrappingLength(IConnection.ConnectionType.PACKET) + packet.getPacketLength();
								if (length == buffer.size())
								{
									buffer.reset();
								}
								else
								{
									byte[] subBuffer = Arrays.copyOfRange(buffer.toByteArray(), length, buffer.size());
									buffer.reset();
									buffer.write(subBuffer, 0, subBuffer.Length);
								}
								// A zero-length packet is still removed from the buffer but is
								// never queued.
								if (packet.getPacketLength() > 0)
								{
									owner.lockIn.@lock();
									try
									{
										owner.packetsIn.add(packet);
									}
									finally
									{
										owner.lockIn.unlock();
									}
								}
							}
						}
						// One or two leftover bytes are dropped rather than kept for the next
						// read.
						if (buffer.size() <= 2)
						{
							buffer.reset();
						}
					}
					catch (SocketException)
					{
						disconnected = true;
					}
					catch (EOFException)
					{
						disconnected = true;
					}
					catch (IOException e)
					{
						// Errors after close() has cleared running are expected and stay silent.
						if (owner.running)
						{
							e.printStackTrace();
						}
					}
					// Clearing running before starting cleanup stops the writer and makes close()
					// a no-op, so only one shutdown path runs.
					if (disconnected && owner.running)
					{
						owner.running = false;
						Thread cleanupThread = new Thread(new NetworkSocket.SocketCleanup(owner));
						cleanupThread.start();
						break;
					}
					try
					{
						// The interrupt sent by close() or SocketCleanup cuts this sleep short.
						Thread.sleep(250L);
					}
					catch (InterruptedException)
					{
					}
				}
			}
		}

		internal class SocketWriter : Object, Runnable
		{
			/// <summary>
			/// A private batch, so lockOut is held only while packets are moved, not while socket
			/// writes block.
			/// </summary>
			private ArrayDeque packets;

			private readonly NetworkSocket owner;

			internal SocketWriter(NetworkSocket owner)
			{
				this.owner = owner;
				packets = new ArrayDeque(16);
			}

			public virtual void run()
			{
				while (owner.running)
				{
					owner.lockOut.@lock();
					try
					{
						while (!owner.packetsOut.isEmpty())
						{
							EcrPosPacket packet = (EcrPosPacket)owner.packetsOut.removeFirst();
							this.packets.add(packet);
						}
					}
					finally
					{
						owner.lockOut.unlock();
					}
					// Checked after the move, so packets sent during a forced stop are discarded
					// too.
					if (owner.forceStop)
					{
						this.packets.clear();
						break;
					}
					while (!this.packets.isEmpty())
					{
						EcrPosPacket packet = (EcrPosPacket)this.packets.removeFirst();
						try
						{
							owner.outputStream.write(packet.wrap(IConnection.ConnectionType.PACKET));
							owner.outputStream.flush();
						}
						catch (SocketException se)
						{
							se.printStackTrace();
							if (owner.running)
							{
								owner.running = false;
								this.packets.clear();
								Thread cleanupThread = new Thread(new NetworkSocket.SocketCleanup(owner));
								cleanupThread.start();
								break;
							}
							this.packets.clear();
							break;
						}
						catch (IOException e)
						{
							if (owner.forceStop)
							{
								this.packets.clear();
								break;
							}
							e.printStackTrace();
						}
					}
					try
					{
						if (!owner.forceStop)
						{
							owner.outputStream.flush();
						}
					}
					catch (IOException e)
					{
						if (owner.running)
						{
							e.printStackTrace();
						}
					}
					try
					{
						Thread.sleep(250L);
					}
					catch (InterruptedException)
					{
					}
				}
			}
		}
	}
}
