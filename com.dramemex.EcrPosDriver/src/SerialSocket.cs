/*
 * Wraps a jSerialComm serial port in two background threads that move EcrPosPacket objects between
 * in-memory queues and the port's streams. Callers queue outgoing packets with send and poll for
 * incoming ones with receive. The writer thread moves packetsOut, under lockOut, into its own
 * deque and writes each packet wrapped as CHAR. The reader thread gathers the bytes available in
 * one burst into a single packet and appends it to packetsIn under lockIn. Both loops run while
 * the volatile running flag is set and sleep 100 ms per pass; close stops them in order and sends
 * pending output, while a lost connection starts SocketCleanup, which sets forceStop.
 */
namespace com.dramemex.EcrPosDriver
{

    using java.io;
    using java.lang;
    using java.net;
    using java.util;
    using java.util.concurrent.locks;
    using com.fazecast.jSerialComm;

    internal class SerialSocket : Object
    {
        private SerialPort socket;
        /// <summary>
        /// Filled only by the reader thread and emptied by receive; every access holds lockIn.
        /// </summary>
        private ArrayDeque packetsIn;
        /// <summary>
        /// Filled by send and emptied by the writer thread or by close; every access holds lockOut.
        /// </summary>
        private ArrayDeque packetsOut;
        private OutputStream outputStream;
        private InputStream inputStream;
        private readonly Lock lockIn;
        private readonly Lock lockOut;
        private Thread threadIn;
        private Thread threadOut;
        private SocketReader socketReader = null;
        private SocketWriter socketWriter = null;
        /// <summary>
        /// Volatile because the caller and both worker threads read it, and any of them may clear
        /// it.
        /// </summary>
        private volatile bool running;
        /// <summary>
        /// Set only by SocketCleanup; tells the writer to drop the packets it holds instead of
        /// writing them.
        /// </summary>
        private volatile bool forceStop;

        internal SerialSocket(SerialPort socket)
        {
            // A null port is rejected before any stream or thread is created.
            if (socket == null)
            {
                throw new IOException("Passed socket is null.");
            }
            this.socket = socket;
            this.packetsIn = new ArrayDeque(8);
            this.packetsOut = new ArrayDeque(8);
            this.outputStream = socket.getOutputStream();
            this.outputStream.flush();
            this.inputStream = socket.getInputStream();
            this.lockIn = new ReentrantLock();
            this.lockOut = new ReentrantLock();
            this.socketReader = new SerialSocket.SocketReader(this);
            this.socketWriter = new SerialSocket.SocketWriter(this);
            // Both flags are set before the threads start, so each worker's first check of running
            // passes. The object is live as soon as the constructor returns.
            this.running = true;
            this.forceStop = false;
            this.threadIn = new Thread(this.socketReader, "Socket Reader Thread");
            this.threadOut = new Thread(this.socketWriter, "Socket Writer Thread");
            this.threadIn.start();
            this.threadOut.start();
        }

        internal virtual void close()
        {
            // Returns at once if close already ran or SocketCleanup stopped the connection after a
            // loss.
            if (!this.running)
            {
                return;
            }

            // Clearing running first makes send refuse new packets. The interrupts cut both
            // workers' 100 ms sleeps short so they see the flag sooner.
            this.running = false;
            this.threadIn.interrupt();
            this.threadOut.interrupt();
            try
            {
                // The writer is joined before the queue is drained, so it is no longer writing to
                // outputStream while close writes the leftover packets itself.
                this.threadOut.join();
            }
            catch (InterruptedException)
            {
            }
            this.lockOut.@lock();
            try
            {
                // Sends packets queued after the writer's last pass. A failed write is skipped and
                // the next packet is still tried.
                while (!this.packetsOut.isEmpty())
                {
                    EcrPosPacket packet = (EcrPosPacket)this.packetsOut.removeFirst();
                    try
                    {
                        this.outputStream.write(packet.wrap(IConnection.ConnectionType.CHAR));
                    }
                    catch (IOException)
                    {
                    }
                }
            }
            finally
            {
                this.lockOut.unlock();
            }
            try
            {
                this.outputStream.flush();
            }
            catch (IOException)
            {
            }
            try
            {
                this.inputStream.close();
            }
            catch (IOException)
            {
            }
            try
            {
                this.outputStream.close();
            }
            catch (IOException)
            {
            }
            // The reader is joined only after the streams and port are closed, because it may be
            // inside a read call when running goes false. It leaves its loop at the next check of
            // the flag.
            this.socket.closePort();
            try
            {
                this.threadIn.join();
            }
            catch (InterruptedException)
            {
            }
            this.packetsOut.clear();
            this.threadIn = null;
            this.threadOut = null;
            this.socketReader = null;
            this.socketWriter = null;
        }

        internal virtual Boolean isRunning()
        {
            // Boxes the volatile flag as a java.lang.Boolean.
            return Boolean.valueOf(this.running);
        }

        /// <exception cref="NetworkException"></exception>
        internal virtual void send(EcrPosPacket packet)
        {
            // The closed check comes before the null check, so sending null on a closed connection
            // still throws.
            if (!this.running)
            {
                throw new NetworkException("Connection closed.");
            }
            if (packet == null)
            {
                return;
            }

            // Only queues the packet. The writer sends it on its next pass, up to about 100 ms
            // later.
            this.lockOut.@lock();
            try
            {
                this.packetsOut.add(packet);
            }
            finally
            {
                this.lockOut.unlock();
            }
        }

        /// <exception cref="NetworkException"></exception>
        internal virtual EcrPosPacket receive()
        {
            // Never blocks, and returns null while the queue is empty and the connection is
            // running. After a stop, queued packets are still handed out one per call. For
            // example, with two packets left, two calls return them and the third throws
            // NetworkException.
            EcrPosPacket ecrPosPacket = null;
            this.lockIn.@lock();
            try
            {
                if (!this.packetsIn.isEmpty())
                {
                    ecrPosPacket = (EcrPosPacket)this.packetsIn.removeFirst();
                }
            }
            finally
            {
                this.lockIn.unlock();
            }
            if (!this.running && ecrPosPacket == null)
            {
                throw new NetworkException("Connection closed.");
            }
            return ecrPosPacket;
        }

        /// <summary>
        /// Started on its own thread by whichever worker detects the loss, because it joins both
        /// workers and a thread that joins itself never returns.
        /// </summary>
        internal class SocketCleanup : Object, Runnable
        {
            private readonly SerialSocket serialSocket;

            internal SocketCleanup(SerialSocket enclosing)
            {
                this.serialSocket = enclosing;
            }

            public virtual void run()
            {
                // Set before the interrupts so the writer drops held packets instead of trying to
                // write them to a closing port.
                this.serialSocket.forceStop = true;
                this.serialSocket.threadIn.interrupt();
                this.serialSocket.threadOut.interrupt();
                // Unlike close, this closes the port before the streams and writes nothing that is
                // still queued.
                this.serialSocket.socket.closePort();
                try
                {
                    this.serialSocket.outputStream.close();
                }
                catch (IOException)
                {
                }
                try
                {
                    this.serialSocket.inputStream.close();
                }
                catch (IOException)
                {
                }
                try
                {
                    this.serialSocket.threadIn.join();
                }
                catch (InterruptedException)
                {
                }
                try
                {
                    this.serialSocket.threadOut.join();
                }
                catch (InterruptedException)
                {
                }
                // Packets left in packetsOut are discarded, not sent.
                this.serialSocket.packetsOut.clear();
                this.serialSocket.threadIn = null;
                this.serialSocket.threadOut = null;
                this.serialSocket.socketReader = null;
                this.serialSocket.socketWriter = null;
            }
        }

        internal class SocketReader : Object, Runnable
        {
            private readonly SerialSocket serialSocket;

            internal SocketReader(SerialSocket enclosing)
            {
                this.serialSocket = enclosing;
            }

            /// <summary>
            /// Each pass reads at least once and keeps reading while available() reports more
            /// bytes, so one burst becomes one packet. For example, if 1500 bytes have arrived, the
            /// first read can take 1024 and a second takes the remaining 476, giving a single
            /// 1500-byte packet.
            /// </summary>
            public virtual void run()
            {
                while (true)
                {
                    if (!this.serialSocket.running)
                        break;
                    bool connectionLost = false;
                    try
                    {
                        int capacity = 1024;
                        ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(capacity);
                        byte[] buffer = new byte[capacity];
                        int length;
                        do
                        {
                            // End of stream stops the gathering, and any bytes already collected
                            // still become a packet.
                            if ((length = this.serialSocket.inputStream.read(buffer)) == -1)
                                break;
                            byteArrayOutputStream.write(buffer, 0, length);
                        }
                        while (this.serialSocket.inputStream.available() > 0);
                        // A pass that collected nothing queues no packet.
                        if (byteArrayOutputStream.size() > 0)
                        {
                            EcrPosPacket ecrPosPacket = new EcrPosPacket(IConnection.ConnectionType.CHAR, byteArrayOutputStream.toByteArray());
                            this.serialSocket.lockIn.@lock();
                            try
                            {
                                this.serialSocket.packetsIn.add(ecrPosPacket);
                            }
                            finally
                            {
                                this.serialSocket.lockIn.unlock();
                            }
                        }
                    }
                    catch (SocketException)
                    {
                        connectionLost = true;
                    }
                    catch (EOFException)
                    {
                        connectionLost = true;
                    }
                    catch (SerialPortIOException)
                    {
                        // The port has been unplugged or has disappeared.
                        connectionLost = true;
                    }
                    catch (IOException ex)
                    {
                        // Other errors while running are logged and the loop retries. During
                        // shutdown they come from the closed streams and are not logged.
                        if (this.serialSocket.running)
                            ex.printStackTrace();
                    }
                    // Cleanup starts only if running is still true, so it runs at most once.
                    // Nothing starts if close already cleared the flag.
                    if (connectionLost && this.serialSocket.running)
                    {
                        this.serialSocket.running = false;
                        // Runs on a new thread because SocketCleanup joins threadIn, which is this
                        // thread. The break then lets that join finish.
                        new Thread(new SerialSocket.SocketCleanup(this.serialSocket)).start();
                        break;
                    }
                    try
                    {
                        // An interrupt from close or cleanup ends the sleep early, and the loop
                        // checks running again.
                        Thread.sleep(100L);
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
            /// Holds the packets taken in one pass, so lockOut is released before the slow serial
            /// writes and send is not blocked during them.
            /// </summary>
            private ArrayDeque packets;
            private readonly SerialSocket serialSocket;

            internal SocketWriter(SerialSocket enclosing)
            {
                this.serialSocket = enclosing;
                this.packets = new ArrayDeque(16);
            }

            public virtual void run()
            {
                while (true)
                {
                    if (!this.serialSocket.running)
                        break;
                    this.serialSocket.lockOut.@lock();
                    try
                    {
                        while (true)
                        {
                            if (!this.serialSocket.packetsOut.isEmpty())
                            {
                                EcrPosPacket packet = (EcrPosPacket)this.serialSocket.packetsOut.removeFirst();
                                this.packets.add(packet);
                            }
                            else
                                break;
                        }
                    }
                    finally
                    {
                        this.serialSocket.lockOut.unlock();
                    }
                    // Checked after taking the queue, so on a forced stop the packets just taken
                    // are dropped.
                    if (this.serialSocket.forceStop)
                    {
                        this.packets.clear();
                        break;
                    }
                    while (!this.packets.isEmpty())
                    {
                        EcrPosPacket packet = (EcrPosPacket)this.packets.removeFirst();
                        try
                        {
                            // Each packet is flushed on its own so it leaves before the next one
                            // is written.
                            this.serialSocket.outputStream.write(packet.wrap(IConnection.ConnectionType.CHAR));
                            this.serialSocket.outputStream.flush();
                        }
                        catch (SocketException ex)
                        {
                            ex.printStackTrace();
                            // Only the first thread to see the failure while running starts
                            // cleanup. Either way the rest of this pass's packets are discarded.
                            if (this.serialSocket.running)
                            {
                                this.serialSocket.running = false;
                                this.packets.clear();
                                Thread thread = new Thread(new SerialSocket.SocketCleanup(this.serialSocket));
                                thread.start();
                                break;
                            }
                            else
                            {
                                this.packets.clear();
                                break;
                            }
                        }
                        catch (IOException ex)
                        {
                            // Outside a forced stop the error is logged and the next packet is
                            // tried. The failed packet is not sent again.
                            if (this.serialSocket.forceStop)
                            {
                                this.packets.clear();
                                break;
                            }
                            else
                            {
                                ex.printStackTrace();
                                continue;
                            }
                        }
                    }
                    try
                    {
                        // The flush is skipped on a forced stop because cleanup is closing the
                        // stream.
                        if (!this.serialSocket.forceStop)
                            this.serialSocket.outputStream.flush();
                    }
                    catch (IOException ex)
                    {
                        if (this.serialSocket.running)
                            ex.printStackTrace();
                    }
                    try
                    {
                        Thread.sleep(100L);
                    }
                    catch (InterruptedException)
                    {
                    }
                }
            }
        }
    }
}
