/*
 * Links a cash register to a POS device over a serial or network IConnection and carries out card
 * transactions, reports and barcode scans using pipe-delimited ASCII frames. Connecting opens the
 * link, starts the Worker thread and sends a hello frame; when encryption is requested, the hello
 * carries a fresh RSA public key and the POS answers with a symmetric key wrapped by it.
 * Synchronous calls take APIlock, register the expected reply code with the Worker, send through
 * sendData and then poll waitForResponse until the Worker hands the reply back. The Worker reads
 * every incoming packet, acknowledges it on packet links and turns unsolicited frames into events
 * for the registered listeners. It also counts down an inactivity timer that disconnects when it
 * runs out, while every sent and received packet is kept in a bounded history shared with the
 * current transaction.
 */
#pragma warning disable 1591

namespace com.dramemex.EcrPosDriver
{
	using System;

	/// <summary>
	/// The API thread and the Worker thread both read and write client, transaction,
	/// transactionAborted and barcodeSession. Only one of transaction and barcodeSession may be
	/// non-null before a new command is accepted, and disconnectFromPos resets all of them.
	/// </summary>
	public sealed class EcrPosDriver : java.lang.Object 
	{
		
		/// <summary>
		/// Assigned once in the static constructor and shared by every driver instance and its
		/// Worker.
		/// </summary>
		private static java.util.logging.Logger logger;
		
		// Version of this library.
		public const string LIBRARY_VERSION = "0.3.2";
		
		// Protocol revision implemented by this library.
		public const string PROTOCOL_VERSION = "4.49.2";
		
		// Main lock allowing only a single thread in any critical API section.
		private object APIlock;
		
		// Currently established connection to POS, null if no POS is currently connected.
		private IConnection client;
		
		// List of IEcrPosEventListener objects waiting for ECR events.
		private java.util.List eventListeners;
		
		// ECR ID provided by POS.
		private string posId;
		
		// Encryption mode negotiated with POS.
		private EncryptionMode encryptionMode;
		
		// Transaction state storage.
		private Transaction transaction;
		
		// Transaction state storage flag, true when a transaction has been aborted.
		private bool transactionAborted;
		
		// Barcode scan state storage.
		private object barcodeSession;
		
		// Network response timeout setting, response timeout for Ethernet.
		private int messageResponseTimeout;
		
		// Device inactivity timeout setting, response timeout for Serial.
		private int deviceInactivityTimeout;
		
		// Cipher for track data encryption.
		private javax.crypto.Cipher cipherEnc;
		
		// Cipher for decryption.
		private javax.crypto.Cipher cipherDec;
		
		// Initialization data for encryption and decryption.
		private byte[] iv;
		/// <summary>
		/// The 16-byte IV used for AES, while iv (8 bytes) serves DES and 3DES. Both are fixed in
		/// the constructor and passed to every cipher initialised by testEcrHelloMessage.
		/// </summary>
		private byte[] ivAes;
		
		// Worker instance polling the POS connection.
		private Worker worker;
		
		// Thread running the worker.
		private java.lang.Thread thread;
		
		// Serial communication parameters.
		private int baudRate;
		/// <summary>
		/// These are read only when connectToPosViaSerialPort builds a SerialConnection, so
		/// changing them has no effect on a link that is already open.
		/// </summary>
		private int dataBits;
		private int stopBits;
		private int parity;
		
		// RSA cipher instance for key exchange.
		internal javax.crypto.Cipher mCipherRsa;
		
		// Asymmetric public key instance.
		internal java.security.Key mPublicKey;
		
		// Asymmetric private key instance.
		internal java.security.Key mPrivateKey;
		
		// Asymmetric public key bytes.
		internal byte[] mPublicKeyBytes;
		
		// History of the recent ECR data packets.
		private java.util.LinkedList history;
		
		// Maximum number of stored recent ECR data packets.
		private const int c_maxHistoryMsgs = 100;

		/// <summary>
		/// Answers a POS prompt by mapping the notification type to a two-digit reply code and a
		/// body, then framing them as |2821000|code|length|body|. For example, DECISION_YES_NO with
		/// auxiliary data Integer 1 gives body "1", length "001" and the frame |2821000|01|001|1|.
		/// The auxiliary data must be a java.lang.Integer for codes 01, 02, 05 and 06 and a string
		/// for 03 and 04, or the cast throws. DECISION_ANY_KEY ignores it and sends "0".
		/// </summary>
		internal void sendNotificationMessageResponse(NotificationMessage notificationMessage)
		{
			// A null notification is ignored without sending anything.
			if (notificationMessage == null)
				return ;
			// The API lock keeps this reply from interleaving with a command that another thread
			// is sending or waiting on.
			lock (APIlock)
			{
				logger.log(java.util.logging.Level.INFO, "Sending notification message response...");
				NotificationType type = notificationMessage.getType();
				object auxData = notificationMessage.getAuxiliaryData();
				string responseCode = null;
				string responseBody = null;
				if (type == NotificationType.DECISION_YES_NO)
				{
					responseCode = "01";
					responseBody = ((java.lang.Integer) auxData).toString();
				}
				if (type == NotificationType.DECISION_CHOOSE_OPTION)
				{
					responseCode = "02";
					responseBody = ((java.lang.Integer) auxData).toString();
				}
				if (type == NotificationType.DECISION_AUTHORIZATION_CODE)
				{
					responseCode = "03";
					responseBody = (string) auxData;
				}
				if (type == NotificationType.DECISION_COMMERCIAL_CODE)
				{
					responseCode = "04";
					responseBody = (string) auxData;
				}
				if (type == NotificationType.DECISION_AMOUNT)
				{
					responseCode = "05";
					responseBody = ((java.lang.Integer) auxData).toString();
				}
				if (type == NotificationType.DECISION_CHOOSE_MERCHANT_PROFILE)
				{
					responseCode = "06";
					responseBody = ((java.lang.Integer) auxData).toString();
				}
				if (type == NotificationType.DECISION_ANY_KEY)
				{
					responseCode = "07";
					responseBody = "0";
				}
				// The length is the character count of the body, zero-padded to three digits by
				// %03d. A body of 1000 characters or more produces four digits, because the format
				// pads but does not truncate.
				int responseLength = java.lang.String.instancehelper_length(responseBody);
				java.lang.StringBuilder responseBuilder = new java.lang.StringBuilder();
				responseBuilder.append("|2821000|");
				responseBuilder.append(responseCode);
				responseBuilder.append("|");
				responseBuilder.append(java.lang.String.format("%03d", new object[]{java.lang.Integer.valueOf(responseLength)}));
				responseBuilder.append("|");
				responseBuilder.append(responseBody);
				responseBuilder.append("|");
				// A send failure is only printed here, so the caller gets no signal that the POS
				// did not receive the answer.
				try
				{
					sendData(responseBuilder.toString());
				}
				catch (ConnectionException e)
				{
					java.lang.Throwable.instancehelper_printStackTrace(e);
				}
			}
		}

		/// <summary>
		/// Called mostly from the Worker thread. The listener list stays locked for the whole
		/// delivery, so addEventListener and removeEventListener on other threads wait until every
		/// listener has returned. A listener that throws stops delivery to the listeners after it,
		/// and the exception reaches the caller.
		/// </summary>
		protected internal void sendEventToListeners(EcrPosEvent @event)
		{
			lock (this.eventListeners)
			{
				if (@event != null)
				{
					logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Sending event to listeners: ").append(@event.getEventType().name()).toString());
					for (java.util.Iterator eventListenersIterator = this.eventListeners.iterator(); eventListenersIterator.hasNext(); )
					{
						IEcrPosEventListener listener = (IEcrPosEventListener) eventListenersIterator.next();
						listener.eventReceived(@event);
					}
				}
			}
		}

		/// <summary>
		/// Re-arms the Worker's countdown after traffic so the inactivity clock restarts. It only
		/// raises the timer and never lowers it. With deviceInactivityTimeout 15 and 4e9 ns left on
		/// a serial link, the timer becomes 15e9 ns. If a POS extension has already set it to 60e9
		/// ns, it stays there. A setting of zero or less, or no client, clears the timer to -1 and
		/// disables the countdown.
		/// </summary>
		private void resetTimeout()
		{
			logger.log(java.util.logging.Level.INFO, "Resetting timeout timer...");
			if (this.client == null)
			{
				this.worker.clearTimeout();
				return ;
			}
			// Read through getTimeout so the value comes from under the Worker's lock.
			long timerValueNsArg = this.worker.getTimeout();
			if (this.client.getType() == IConnection.ConnectionType.CHAR)
			{
				if (this.deviceInactivityTimeout > 0)
				{
					if (timerValueNsArg < java.util.concurrent.TimeUnit.SECONDS.toNanos(this.deviceInactivityTimeout))
						this.worker.setTimeout(java.util.concurrent.TimeUnit.SECONDS.toNanos(this.deviceInactivityTimeout));
				}
				else
				{
					this.worker.clearTimeout();
				}
			}
			else
			{
				if (this.client.getType() == IConnection.ConnectionType.PACKET)
				{
					if (this.messageResponseTimeout > 0)
					{
						if (timerValueNsArg < java.util.concurrent.TimeUnit.SECONDS.toNanos(this.messageResponseTimeout))
							this.worker.setTimeout(java.util.concurrent.TimeUnit.SECONDS.toNanos(this.messageResponseTimeout));
					}
					else
					{
						this.worker.clearTimeout();
					}
				}
			}
		}

		/// <summary>
		/// Turns each pair of hex characters into one byte. "A1FF" becomes {0xA1, 0xFF}, with 0xFF
		/// stored as -1 by the byte cast. A trailing odd character is dropped by the integer
		/// division, and a non-hex pair makes parseInt throw NumberFormatException.
		/// </summary>
		private static byte[] hexStringToByteArray(string s)
		{
			byte[] b = new byte[java.lang.String.instancehelper_length(s) / 2];
			for (int i = 0; i < b.Length; i++)
			{
				int index = i * 2;
				int v = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(s, index, index + 2), 16);
				b[i] = (byte) v;
			}
			return b;
		}

		/// <summary>
		/// Called by the Worker for every received packet. On PACKET links it sends back an
		/// acknowledgement whose payload is SerialConnection.ACK written as two uppercase hex
		/// characters. The acknowledgement is tagged with the current transaction id and recorded
		/// in the history like any other sent packet. CHAR links get no acknowledgement from here.
		/// </summary>
		private void  confirmReceivedData()
		{
			if (this.client.getType() == IConnection.ConnectionType.PACKET)
			{
				try
				{
					string txnId = this.transaction != null ? this.transaction.getEcrTransactionId() : null;
					// getBytes without a charset uses the platform default, which for two hex
					// digits yields the same bytes as ASCII.
					EcrPosPacket ack = new EcrPosPacket(txnId, java.lang.String.instancehelper_getBytes(java.lang.String.format("%02X", new object[]{java.lang.Byte.valueOf(SerialConnection.ACK)})));
					this.client.send(ack);
					historyAdd(ack);
				}
				catch (NetworkException e)
				{
					java.lang.Throwable.instancehelper_printStackTrace(e);
				}
			}
		}

		/// <summary>
		/// Appends to the shared history, trimmed to c_maxHistoryMsgs under the same lock, and then
		/// to the current transaction's own history. The packet goes to the transaction if the
		/// transaction has no ECR id yet or the packet carries the same id, so packets of an
		/// earlier transaction are not attached to a later one.
		/// </summary>
		private void historyAdd(EcrPosPacket packet)
		{
			lock (this.history)
			{
				this.history.addLast(packet);
				historyCheckQuota();
			}
			if (this.transaction != null)
			{
				if (this.transaction.getEcrTransactionId() == null || java.lang.String.instancehelper_equals(this.transaction.getEcrTransactionId(), packet.getTransactionID()))
				{
					((TrackedOperation) this.transaction).historyAdd(packet);
				}
			}
		}

		/// <summary>
		/// Every outgoing frame passes through here. The text is wrapped in an EcrPosPacket tagged
		/// with the current transaction's ECR id, sent, recorded in the history and then followed
		/// by resetTimeout, so the reply window starts only after a successful send. A null frame
		/// throws IllegalArgumentException, a missing client throws ConnectionException, and a
		/// NetworkException is logged and rethrown as ConnectionException, in which case the timer
		/// is left untouched.
		/// </summary>
		private EcrPosPacket sendData(string data)
		{
			EcrPosPacket pkt;
			if (data == null)
				throw new java.lang.IllegalArgumentException("no data to send");
			if ((this.client == null))
				throw new ConnectionException("no connection");
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Sending data: ").append(java.lang.String.instancehelper_length(data)).append(" bytes").toString());
			try
			{
				string txnId = null;
				if (this.transaction != null)
				{
					txnId = this.transaction.getEcrTransactionId();
				}
				// US_ASCII encoding makes Java replace any character outside ASCII with '?', so
				// frame contents must stay within ASCII.
				pkt = new EcrPosPacket(txnId, java.lang.String.instancehelper_getBytes(data, java.nio.charset.StandardCharsets.US_ASCII));
				this.client.send(pkt);
				historyAdd(pkt);
			}
			catch (NetworkException e)
			{
				logger.log(java.util.logging.Level.SEVERE, java.lang.Throwable.instancehelper_getMessage(e));
				throw new ConnectionException(java.lang.Throwable.instancehelper_getMessage(e));
			}
			resetTimeout();
			return pkt;
		}

		/// <summary>
		/// Blocks, checking every 100 ms, until the Worker captures a reply. That reply is the
		/// frame matching the code set by setExpectedResponse, a 2830010 error frame, or the
		/// Worker's TIMEOUT packet when the timer expires. Callers must call setExpectedResponse
		/// before sendData, or a fast reply can reach the Worker while nothing is expected and be
		/// handled as an unsolicited frame. Interrupts are printed and the loop keeps waiting.
		/// </summary>
		private EcrPosPacket waitForResponse()
		{
			while (!this.worker.peekResponse())
			{
				try
				{
					java.lang.Thread.sleep(100L);
				}
				catch (java.lang.InterruptedException ie)
				{
					java.lang.Throwable.instancehelper_printStackTrace(ie);
				}
			}
			// popResponse also clears the expected code, so later frames with the same code go to
			// the Worker's normal dispatch.
			EcrPosPacket pkt = this.worker.popResponse();
			if (this.transaction != null)
			{
				// The reply is re-tagged with the current transaction id before it is recorded, so
				// the id filter in getHistory(string) finds it.
				pkt.updateTransactionID(this.transaction.getEcrTransactionId());
			}
			historyAdd(pkt);
			return pkt;
		}

		/// <summary>
		/// Reports false when no connection has been set up or when the connection itself says it
		/// is down, for example after the Worker's timeout has disconnected it.
		/// </summary>
		public bool isConnectedToPos()
		{
			if (this.client == null)
			{
				return false;
			}
			return this.client.isConnected();
		}

		/// <summary>
		/// Clears the previous RSA state, then, for any mode other than ENCRYPTION_NONE, creates an
		/// RSA/ECB/PKCS1Padding cipher and a new 1024-bit key pair. mPublicKeyBytes holds the key's
		/// standard encoded form, which testEcrHelloMessage sends as hex. Failures to obtain the
		/// cipher or generator are logged and rethrown as IllegalArgumentException. This must run
		/// before testEcrHelloMessage, which reads mPublicKeyBytes and mPrivateKey.
		/// </summary>
		private void configureCipher(EncryptionMode encMode)
		{
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Requested encryption mode: ").append(encMode.name()).toString());
			this.mCipherRsa = null;
			this.mPublicKey = null;
			this.mPrivateKey = null;
			this.mPublicKeyBytes = null;
			if (encMode != EncryptionMode.ENCRYPTION_NONE)
			{
				logger.log(java.util.logging.Level.INFO, "Generating RSA key pair...");
				try
				{
					this.mCipherRsa = javax.crypto.Cipher.getInstance("RSA/ECB/PKCS1Padding");
				}
				catch (java.security.GeneralSecurityException e)
				{
					logger.log(java.util.logging.Level.SEVERE, java.lang.Throwable.instancehelper_getMessage(e));
					throw new java.lang.IllegalArgumentException(java.lang.Throwable.instancehelper_getMessage(e));
				}
				java.security.SecureRandom random = new java.security.SecureRandom();
				java.security.KeyPairGenerator generator;
				try
				{
					generator = java.security.KeyPairGenerator.getInstance("RSA");
				}
				catch (java.security.NoSuchAlgorithmException e)
				{
					logger.log(java.util.logging.Level.SEVERE, java.lang.Throwable.instancehelper_getMessage(e));
					throw new java.lang.IllegalArgumentException(java.lang.Throwable.instancehelper_getMessage(e));
				}
				generator.initialize(1024, random);
				java.security.KeyPair keyPair = generator.generateKeyPair();
				this.mPublicKey = keyPair.getPublic();
				if (this.mPublicKey != null)
				{
					this.mPublicKeyBytes = this.mPublicKey.getEncoded();
				}
				this.mPrivateKey = keyPair.getPrivate();
			}
		}

		/// <summary>
		/// Stops any running Worker before starting a new one, so only one thread polls the client.
		/// Both constructor arguments are this driver.
		/// </summary>
		private void restartWorkerThread()
		{
			stopWorkerThread();
			this.worker = new Worker(this, this);
			this.thread = new java.lang.Thread(this.worker);
			this.thread.start();
		}

		/// <summary>
		/// Opens the session. With AES, the frame is |2841011|1|2|0128|nnnn|HEX|, where nnnn is the
		/// public key's byte count in four digits and HEX is the key in uppercase hex. With
		/// ENCRYPTION_NONE, it is |2841011|0|||||. A 2840000 reply with "0" in its second field is
		/// required, and anything else throws IllegalArgumentException. The POS id comes from the
		/// fifth field, and in encrypted modes the fourth field holds the RSA-wrapped symmetric
		/// key.
		/// </summary>
		private void testEcrHelloMessage()
		{
			java.lang.StringBuilder helloMessage = new java.lang.StringBuilder();
			helloMessage.append("|2841011|");
			if (this.encryptionMode != EncryptionMode.ENCRYPTION_NONE)
			{
				helloMessage.append("1");
			}
			else
			{
				helloMessage.append("0");
			}
			helloMessage.append("|");
			if (this.encryptionMode == EncryptionMode.ENCRYPTION_DES)
			{
				helloMessage.append("0");
			}
			if (this.encryptionMode == EncryptionMode.ENCRYPTION_3DES)
			{
				helloMessage.append("1");
			}
			if (this.encryptionMode == EncryptionMode.ENCRYPTION_AES)
			{
				helloMessage.append("2");
			}
			helloMessage.append("|");
			if (this.encryptionMode != EncryptionMode.ENCRYPTION_NONE)
			{
				helloMessage.append("0128");
			}
			helloMessage.append("|");
			if (this.encryptionMode != EncryptionMode.ENCRYPTION_NONE)
			{
				helloMessage.append(java.lang.String.format("%04d", new object[]{java.lang.Integer.valueOf(this.mPublicKeyBytes.Length)}));
			}
			helloMessage.append("|");
			if (this.encryptionMode != EncryptionMode.ENCRYPTION_NONE)
			{
				for (int i = 0; i < this.mPublicKeyBytes.Length; i++)
				{
					helloMessage.append(java.lang.String.format("%02X", new object[]{java.lang.Byte.valueOf(this.mPublicKeyBytes[i])}));
				}
			}
			helloMessage.append("|");
			// Registered before sending so that a fast reply is captured; see waitForResponse.
			worker.setExpectedResponse("2840000");
			sendData(helloMessage.toString());
			EcrPosPacket response = waitForResponse();
			// substring(1) removes the leading '|' before splitting, so "|2840000|0|..." gives
			// fields ["2840000", "0", ...]. Java's split drops trailing empty strings, and a
			// TIMEOUT packet becomes ["IMEOUT"], which fails the check below.
			string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(java.lang.String.newhelper(response.data, java.nio.charset.StandardCharsets.US_ASCII), 1), "\\|");
			// A 2830010 error frame is also captured for the waiter and lands here as a failed
			// init.
			if (!java.lang.String.instancehelper_equals(fields[0], "2840000") || !java.lang.String.instancehelper_equals(fields[1], "0"))
			{
				logger.log(java.util.logging.Level.SEVERE, "POS session init failed.");
				throw new java.lang.IllegalArgumentException("POS session init failed.");
			}
			logger.log(java.util.logging.Level.INFO, "POS session estabilished.");
			this.posId = fields[4];
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("POS ID: ").append(this.posId).toString());
			if (this.encryptionMode != EncryptionMode.ENCRYPTION_NONE)
			{
				logger.log(java.util.logging.Level.INFO, "Setting up symmetric crypto...");
				// The result is discarded, so this only makes a non-numeric length field throw
				// NumberFormatException.
				java.lang.Integer.parseInt(fields[2]);
				byte[] encodedSymKey = Util.hexStringToByteArray(fields[3]);
				try
				{
					// Crypto failures in this block are printed and not thrown. The hello then
					// completes with cipherEnc and cipherDec null or uninitialised, and later
					// track-data encryption in buildStartExtendedFrame depends on them.
					this.mCipherRsa.init(javax.crypto.Cipher.DECRYPT_MODE, this.mPrivateKey);
				}
				catch (java.security.InvalidKeyException e)
				{
					java.lang.Throwable.instancehelper_printStackTrace(e);
				}
				byte[] decodedSymKey = null;
				try
				{
					decodedSymKey = this.mCipherRsa.doFinal(encodedSymKey);
				}
				catch (java.security.GeneralSecurityException e)
				{
					java.lang.Throwable.instancehelper_printStackTrace(e);
				}
				// DES and 3DES are set up with the 8-byte iv and AES with the 16-byte ivAes. The
				// same IV initialises both the encrypting and the decrypting cipher, and both
				// instances are kept for the whole session.
				if (this.encryptionMode == EncryptionMode.ENCRYPTION_DES)
				{
					javax.crypto.spec.SecretKeySpec symKey = new javax.crypto.spec.SecretKeySpec(decodedSymKey, "DES");
					try
					{
						this.cipherEnc = javax.crypto.Cipher.getInstance("DES/CBC/PKCS5Padding");
						this.cipherDec = javax.crypto.Cipher.getInstance("DES/CBC/PKCS5Padding");
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
					try
					{
						this.cipherEnc.init(javax.crypto.Cipher.ENCRYPT_MODE, symKey, new javax.crypto.spec.IvParameterSpec(this.iv));
						this.cipherDec.init(javax.crypto.Cipher.DECRYPT_MODE, symKey, new javax.crypto.spec.IvParameterSpec(this.iv));
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
				}
				if (this.encryptionMode == EncryptionMode.ENCRYPTION_3DES)
				{
					javax.crypto.spec.SecretKeySpec symKey = new javax.crypto.spec.SecretKeySpec(decodedSymKey, "DESede");
					try
					{
						this.cipherEnc = javax.crypto.Cipher.getInstance("DESede/CBC/PKCS5Padding");
						this.cipherDec = javax.crypto.Cipher.getInstance("DESede/CBC/PKCS5Padding");
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
					try
					{
						this.cipherEnc.init(javax.crypto.Cipher.ENCRYPT_MODE, symKey, new javax.crypto.spec.IvParameterSpec(this.iv));
						this.cipherDec.init(javax.crypto.Cipher.DECRYPT_MODE, symKey, new javax.crypto.spec.IvParameterSpec(this.iv));
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
				}
				if (this.encryptionMode == EncryptionMode.ENCRYPTION_AES)
				{
					javax.crypto.spec.SecretKeySpec symKey = new javax.crypto.spec.SecretKeySpec(decodedSymKey, "AES");
					try
					{
						this.cipherEnc = javax.crypto.Cipher.getInstance("AES/CBC/PKCS5Padding");
						this.cipherDec = javax.crypto.Cipher.getInstance("AES/CBC/PKCS5Padding");
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
					try
					{
						this.cipherEnc.init(javax.crypto.Cipher.ENCRYPT_MODE, symKey, new javax.crypto.spec.IvParameterSpec(this.ivAes));
						this.cipherDec.init(javax.crypto.Cipher.DECRYPT_MODE, symKey, new javax.crypto.spec.IvParameterSpec(this.ivAes));
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
				}
			}
		}

		/// <summary>
		/// Sets the Worker's running flag to false, interrupts its 100 ms sleep and waits in join
		/// until the loop has ended, then drops both references. It does nothing when no thread is
		/// running, and an interrupt during join is ignored, so the references are cleared even
		/// then.
		/// </summary>
		private void  stopWorkerThread()
		{
			if (this.thread != null)
			{
				this.worker.terminate();
				this.thread.interrupt();
				try
				{
					this.thread.join();
				}
				catch (java.lang.InterruptedException)
				{
				}
				this.worker = null;
				this.thread = null;
			}
		}

		/// <summary>
		/// The order matters. The driver rejects a second connection, opens the link, stores the
		/// mode and client, builds RSA keys, and starts the Worker, which must run before the hello
		/// because the hello waits on it. Only then does it exchange the hello. If the hello fails
		/// for any java.lang.Exception, the link is closed, the client is cleared and the Worker
		/// stopped, with cleanup errors ignored, and the failure is rethrown as
		/// ConnectionException. The method holds both the instance monitor (Synchronized) and
		/// APIlock.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void connectToPos(IConnection connection, EncryptionMode encryptionMode)
		{
			lock (APIlock)
			{
				if (isConnectedToPos())
				{
					throw new AlreadyConnectedToPosException("EcrPosDriver is already connected to POS.");
				}
				try
				{
					// An IOException from connect is logged and rethrown as ConnectionException
					// before any driver state changes.
					connection.connect();
				}
				catch (java.io.IOException e)
				{
					logger.log(java.util.logging.Level.SEVERE, java.lang.Throwable.instancehelper_getMessage(e));
					throw new ConnectionException(java.lang.Throwable.instancehelper_getMessage(e));
				}
				this.encryptionMode = encryptionMode;
				logger.log(java.util.logging.Level.INFO, "Successfully connected to POS");
				this.client = connection;
				configureCipher(encryptionMode);
				restartWorkerThread();
				try
				{
					testEcrHelloMessage();
				}
				catch (System.Exception e) when (ikvm.runtime.Util.mapException(e) is java.lang.Exception)
				{
					logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("ECR hello message failed: ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
					try
					{
						this.client.disconnect();
						this.client = null;
						stopWorkerThread();
					}
					catch (System.Exception ignored) when (ikvm.runtime.Util.mapException(ignored) is java.lang.Exception)
					{
					}
					throw new ConnectionException(java.lang.Throwable.instancehelper_getMessage(e));
				}
			}
		}

		/// <summary>
		/// Commands that expect the POS to be idle call this. Either an active transaction or an
		/// active barcode listening session rejects them with TransactionInProgressException.
		/// </summary>
		private void assertNoTransactionInProgress()
		{
			if ((this.transaction != null))
			{
				throw new TransactionInProgressException("Transaction is currently in progress.");
			}
			if ((this.barcodeSession != null))
			{
				throw new TransactionInProgressException("Barcode session is currently in progress.");
			}
		}

		/// <summary>
		/// Sends |2821211|code| for the report type and waits for 2820200, so it blocks until the
		/// reply or a timeout. The second reply field is matched against the toString of each
		/// ReportType, with UNKNOWN as the fallback. The text is taken from the fourth field.
		/// Shared by getMerchantProfiles and getLastTransactionUploadStatus.
		/// </summary>
		private PromptReport getPromptReport(ReportType reportType)
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				assertNoTransactionInProgress();
				logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Requesting prompt report of type ").append(reportType.getAsciiCode()).toString());
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2821211|");
				cmdBuilder.append(reportType.getAsciiCode());
				cmdBuilder.append("|");
				worker.setExpectedResponse("2820200");
				EcrPosPacket cmdPkt = sendData(cmdBuilder.toString());
				EcrPosPacket respPkt = waitForResponse();
				string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(java.lang.String.newhelper(respPkt.data, java.nio.charset.StandardCharsets.US_ASCII), 1), "\\|");
				if (!java.lang.String.instancehelper_equals(fields[0], "2820200"))
				{
					logger.log(java.util.logging.Level.SEVERE, "Incorrect response.");
					throw new ConnectionException("Incorrect response.");
				}
				string reportText = "";
				ReportType rt = ReportType.UNKNOWN;
				for (int i = 0; i < ReportType.values().Length; i++)
				{
					if (java.lang.String.instancehelper_equals(fields[1], ReportType.values()[i].toString()))
					{
						rt = ReportType.values()[i];
						break;
					}
				}
				// At least four fields are needed for text. Because split drops trailing empties,
				// a reply like |2820200|X||| yields two fields and an empty report text. The third
				// field is parsed only as a numeric check.
				if (fields.Length >= 4 && (fields[2] != null))
				{
					java.lang.Integer.parseInt(fields[2]);
					reportText = fields[3];
					logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Response: ").append(reportText).toString());
				}
				return new PromptReport(rt, reportText, cmdPkt, respPkt);
			}
		}

		/// <summary>
		/// Builds the transaction start frame shared by dispatchTransactionAsync (reverse false)
		/// and reverseTransaction (reverse true). The fields come in a fixed order: type, "000",
		/// amount, cashback, tip, surcharge, foreign goods, currency, the magnetic card group, the
		/// track group, the reverse flag, commercial code, an empty field, clerk, merchant profile,
		/// maximum cashback, authorization code, ECR id, and then empty trailing fields. Every
		/// absent optional value still leaves its separator, so field positions never shift. An
		/// amount of 1250 becomes 000000001250.
		/// </summary>
		private string buildStartExtendedFrame(Transaction transaction, bool reverse)
		{
			java.lang.StringBuilder frame = new java.lang.StringBuilder();
			frame.append("|2811111|");
			frame.append(transaction.getTransactionType().toString());
			frame.append("|");
			frame.append("000");
			frame.append("|");
			frame.append(java.lang.String.format("%012d", new object[]{java.lang.Integer.valueOf(transaction.getTransactionAmount())}));
			frame.append("|");
			// Cashback and maximum cashback are written for any value of 0 or more, while tip,
			// surcharge and foreign goods appear only when greater than 0.
			if (transaction.getCashbackAmount() > -1)
				frame.append(java.lang.String.format("%012d", new object[]{java.lang.Integer.valueOf(transaction.getCashbackAmount())}));
			frame.append("|");
			if (transaction.getTipAmount() > 0)
				frame.append(java.lang.String.format("%012d", new object[]{java.lang.Integer.valueOf(transaction.getTipAmount())}));
			frame.append("|");
			if (transaction.getSurchargeFeeAmount() > 0)
				frame.append(java.lang.String.format("%012d", new object[]{java.lang.Integer.valueOf(transaction.getSurchargeFeeAmount())}));
			frame.append("|");
			if (transaction.getForeignGoodsAmount() > 0)
				frame.append(java.lang.String.format("%012d", new object[]{java.lang.Integer.valueOf(transaction.getForeignGoodsAmount())}));
			frame.append("|");
			if (transaction.getCurrencyCode() != null)
				frame.append(transaction.getCurrencyCode());
			frame.append("|");
			// With magnetic data, the group is length|data|cardType|orderType, and without it
			// three bare separators keep the same four slots. For example, 40 characters of data
			// give length "040".
			if (transaction.getMagneticCardData() != null)
			{
				frame.append(java.lang.String.format("%03d", new object[]{java.lang.Integer.valueOf(java.lang.String.instancehelper_length(transaction.getMagneticCardData()))}));
				frame.append("|");
				frame.append(transaction.getMagneticCardData());
				frame.append("|");
				frame.append(transaction.getCardType().toString());
				frame.append("|");
				frame.append(transaction.getCardOrderType());
			}
			else
			{
				frame.append("|");
				frame.append("|");
				frame.append("|");
			}
			frame.append("|");
			// In encrypted sessions, track data is encrypted with cipherEnc and sent as hex, with
			// the length counting hex characters. Under AES, 37 ASCII bytes pad to 48, which gives
			// 96 hex characters and length "096". Under DES or 3DES, they pad to 40 bytes, which
			// gives "080". Without track data, the group is two empty slots.
			if (transaction.getTrackData() != null)
			{
				if (this.encryptionMode != EncryptionMode.ENCRYPTION_NONE)
				{
					byte[] encData = null;
					try
					{
						encData = this.cipherEnc.doFinal(java.lang.String.instancehelper_getBytes(transaction.getTrackData(), java.nio.charset.StandardCharsets.US_ASCII));
					}
					catch (java.security.GeneralSecurityException e)
					{
						java.lang.Throwable.instancehelper_printStackTrace(e);
					}
					string trackDataEnc = Util.byteArrayToHexString(encData);
					frame.append(java.lang.String.format("%03d", new object[]{java.lang.Integer.valueOf(java.lang.String.instancehelper_length(trackDataEnc))}));
					frame.append("|");
					frame.append(trackDataEnc);
				}
				else
				{
					frame.append(java.lang.String.format("%03d", new object[]{java.lang.Integer.valueOf(java.lang.String.instancehelper_length(transaction.getTrackData()))}));
					frame.append("|");
					frame.append(transaction.getTrackData());
				}
			}
			else
			{
				frame.append("|");
			}
			frame.append("|");
			if (reverse)
				frame.append("1");
			else
				frame.append("0");
			frame.append("|");
			if (transaction.getCommercialCode() != null)
				frame.append(transaction.getCommercialCode());
			frame.append("|");
			frame.append("|");
			if (transaction.getClerkId() != null)
				frame.append(transaction.getClerkId());
			frame.append("|");
			// Merchant profile 3 is written as "03". A value of zero or less leaves the field
			// empty.
			if (transaction.getMerchantProfileId() > 0)
				frame.append(java.lang.String.format("%02d", new object[]{java.lang.Integer.valueOf(transaction.getMerchantProfileId())}));
			frame.append("|");
			if (transaction.getMaxCashbackAmount() > -1)
				frame.append(java.lang.String.format("%012d", new object[]{java.lang.Integer.valueOf(transaction.getMaxCashbackAmount())}));
			frame.append("|");
			// The authorization code is written only for the four preauthorization follow-up
			// types, and the field is left empty for all others.
			if (transaction.getTransactionType() == TransactionType.PREAUTHORIZATION_COMPLETION || transaction.getTransactionType() == TransactionType.CANCEL_PREAUTHORIZATION || transaction.getTransactionType() == TransactionType.INCREASE_PREAUTHORIZATION || transaction.getTransactionType() == TransactionType.REDUCE_PREAUTHORIZATION)
			{
				frame.append(transaction.getAuthorizationCode());
			}
			frame.append("|");
			if (transaction.getEcrTransactionId() != null)
			{
				frame.append(transaction.getEcrTransactionId());
			}
			frame.append("||||||||||");
			frame.append("|");
			frame.append("|");
			return frame.toString();
		}

		/// <summary>
		/// Drops the oldest packets until at most c_maxHistoryMsgs (100) remain. Callers must
		/// already hold the history lock, as historyAdd does.
		/// </summary>
		private void historyCheckQuota()
		{
			while (this.history.size() > c_maxHistoryMsgs)
				this.history.removeFirst();
		}
		
		// Fetch version of this library.
		public static string getLibraryVersion()
		{
			return LIBRARY_VERSION;
		}
		
		// Fetch protocol revision implemented by this library.
		public static string getImplementedProtocolVersion()
		{
			return PROTOCOL_VERSION;
		}

		/// <summary>
		/// Sets the defaults: a 3 s network reply timeout, a 15 s serial inactivity timeout, and
		/// serial settings of 19200 baud, 8 data bits, 1 stop bit and parity 0. No Worker or
		/// connection exists until one of the connect methods is called.
		/// </summary>
		public  EcrPosDriver()
        {
			
			this.APIlock = new java.lang.Object();
			this.client = null;
			this.eventListeners = new java.util.LinkedList();
			this.transactionAborted = false;
			this.messageResponseTimeout = 3;
			this.deviceInactivityTimeout = 15;
			this.cipherEnc = null;
			this.cipherDec = null;
			this.iv = new byte[]{1,35,69,103,137,171,205,239};
			this.ivAes = new byte[]{1,35,69,103,137,171,205,239,1,35,69,103,137,171,205,239};
			this.worker = null;
			this.thread = null;
			this.baudRate = 19200;
			this.dataBits = 8;
			this.stopBits = 1;
			this.parity = 0;
			this.mCipherRsa = null;
			this.mPublicKey = null;
			this.mPrivateKey = null;
			this.mPublicKeyBytes = null;
			this.history = new java.util.LinkedList();
			logger.log(java.util.logging.Level.INFO, "Initializing new EcrPosDriver instance.");
			this.client = null;
			this.posId = null;
			this.encryptionMode = null;
			this.transaction = null;
			this.transactionAborted = false;
			this.barcodeSession = null;
			
		}

		/// <summary>
		/// Null listeners and listeners already registered (compared by equals) are ignored, so
		/// each listener receives an event at most once.
		/// </summary>
		public void  addEventListener(IEcrPosEventListener eventListener)
		{
			lock (this.eventListeners)
			{
				if (eventListener != null && !this.eventListeners.contains(eventListener))
				{
					logger.log(java.util.logging.Level.INFO, "Adding event listener.");
					this.eventListeners.add(eventListener);
				}
			}
		}

		/// <summary>
		/// Removing a listener that was never added, or passing null, changes nothing.
		/// </summary>
		public void  removeEventListener(IEcrPosEventListener eventListener)
		{
			lock (this.eventListeners)
			{
				if (eventListener != null)
				{
					logger.log(java.util.logging.Level.INFO, "Removing event listener.");
					this.eventListeners.remove(eventListener);
				}
			}
		}

		/// <summary>
		/// Uses whatever serial settings are current, so setSerialPortParameters must be called
		/// before this to take effect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void connectToPosViaSerialPort(string port, EncryptionMode encryptionMode)
		{
			logger.log(java.util.logging.Level.INFO, "Connecting to POS via serial port...");
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Serial port identifier: ").append(port).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Baud rate: ").append(this.baudRate).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Data bits: ").append(this.dataBits).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Stop bits: ").append(this.stopBits).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Parity: ").append(this.parity).toString());
			SerialConnection serialConn = new SerialConnection(port, this.baudRate, this.dataBits, this.stopBits, this.parity);
			connectToPos(serialConn, encryptionMode);
		}

		/// <summary>
		/// The timeout argument goes only to NetworkConnection and is separate from
		/// messageResponseTimeout, which governs the Worker's reply countdown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void  connectToPosViaEthernet(string host, int port, EncryptionMode encryptionMode, int timeout)
		{
			logger.log(java.util.logging.Level.INFO, "Connecting to POS via Ethernet...");
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Host: ").append(host).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Port: ").append(port).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Timeout: ").append(timeout).toString());
			NetworkConnection ecrConnection = new NetworkConnection(host, port, timeout);
			connectToPos(ecrConnection, encryptionMode);
		}

		/// <summary>
		/// Closes the link before stopping the Worker, then clears the session, the transaction,
		/// the barcode state and the symmetric ciphers, so the next connectToPos starts from
		/// scratch. A transaction still in progress is dropped without any event to listeners. It
		/// throws when isConnectedToPos is false.
		/// </summary>
		public void  disconnectFromPos()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				logger.log(java.util.logging.Level.INFO, "Disconnecting from POS...");
				this.client.disconnect();
				stopWorkerThread();
				this.client = null;
				this.posId = null;
				this.encryptionMode = null;
				this.transaction = null;
				this.transactionAborted = false;
				this.barcodeSession = null;
				this.cipherEnc = null;
				this.cipherDec = null;
			}
		}

		/// <summary>
		/// Not taken under APIlock. The id is the one the POS sent in its hello reply.
		/// </summary>
		public string getConnectedPosId()
		{
			if (!isConnectedToPos())
			{
				throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
			}
			return this.posId;
		}

		/// <summary>
		/// The value is in seconds and counts only on PACKET links. It takes effect the next time
		/// resetTimeout runs, not on a countdown already under way, and a value of zero or less
		/// stops the countdown.
		/// </summary>
		public void  setMessageResponseTimeout(int seconds)
		{
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Setting message response timeout: ").append(java.lang.Integer.toString(seconds)).toString());
			this.messageResponseTimeout = seconds;
		}

		public int getMessageResponseTimeout()
		{
			return this.messageResponseTimeout;
		}

		/// <summary>
		/// The same as the message timeout, but for CHAR (serial) links: seconds, applied at the
		/// next resetTimeout, and disabled at zero or less.
		/// </summary>
		public void  setDeviceInactivityTimeout(int seconds)
		{
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Setting device inactivity timeout: ").append(java.lang.Integer.toString(seconds)).toString());
			this.deviceInactivityTimeout = seconds;
		}

		public int getDeviceInactivityTimeout()
		{
			return this.deviceInactivityTimeout;
		}

		/// <summary>
		/// Only stores the values, which are applied the next time connectToPosViaSerialPort is
		/// called.
		/// </summary>
		public void  setSerialPortParameters(int baudRate, int dataBits, int stopBits, int parity)
		{
			logger.log(java.util.logging.Level.INFO, "Setting serial port parameters:");
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Baud rate: ").append(java.lang.Integer.toString(baudRate)).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Data bits: ").append(java.lang.Integer.toString(dataBits)).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Stop bits: ").append(java.lang.Integer.toString(stopBits)).toString());
			logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Parity: ").append(java.lang.Integer.toString(parity)).toString());
			this.baudRate = baudRate;
			this.dataBits = dataBits;
			this.stopBits = stopBits;
			this.parity = parity;
		}

		/// <summary>
		/// Sends |2881111| and waits for 2880300. The third and fourth reply fields are parsed as
		/// integers for the report, so a short or non-numeric reply throws. An optional TLV block
		/// follows, made of a declared length in the fifth field and hex text in the sixth. It is
		/// decoded only when the declared length equals the text's character count. For example,
		/// "40" with 40 hex characters gives a 20-byte block.
		/// </summary>
		public CutoffReport closeBusinessDay()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				assertNoTransactionInProgress();
				logger.log(java.util.logging.Level.INFO, "Closing buisness day...");
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2881111|");
				worker.setExpectedResponse("2880300");
				EcrPosPacket cmdPkt = sendData(cmdBuilder.toString());
				EcrPosPacket respPkt = waitForResponse();
				string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(java.lang.String.newhelper(respPkt.data, java.nio.charset.StandardCharsets.US_ASCII), 1), "\\|");
				if (!java.lang.String.instancehelper_equals(fields[0], "2880300"))
				{
					logger.log(java.util.logging.Level.SEVERE, "Incorrect response.");
					throw new ConnectionException("Incorrect response.");
				}
				TlvBlock tlvBlock = null;
				if (fields.Length >= 6 && (fields[4] != null))
				{
					int tlvLen = java.lang.Integer.parseInt(fields[4]);
					if (fields[5] != null && java.lang.String.instancehelper_length(fields[5]) == tlvLen)
					{
						try
						{
							// The TLV decoder is initialised before every parse. A parse error is
							// only logged, and the report is still returned with a null block.
							TlvBlock.initialize();
							tlvBlock = new TlvBlock(hexStringToByteArray(fields[5]));
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("TLVBlock: ").append(tlvBlock.getTagCount()).append(" tags").toString());
						}
						catch (System.Exception e) when (ikvm.runtime.Util.mapException(e) is java.lang.Exception)
						{
							logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("TLV block parse error: ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
						}
					}
					else
					{
						logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("TLV block received with improper length (expected: ").append(tlvLen).append("[B])").toString());
					}
				}
				// The cut-off figures come from fields 2 and 3. A missing field throws an index
				// exception and a non-numeric one throws NumberFormatException, and either
				// propagates to the caller.
				return new CutoffReport(java.lang.Integer.parseInt(fields[2]), java.lang.Integer.parseInt(fields[3]), tlvBlock, cmdPkt, respPkt);
			}
		}

		/// <summary>
		/// Works like closeBusinessDay, including the TLV length check, but sends |2881211| and
		/// expects 2880400.
		/// </summary>
		public CutoffReport getTransactionsReport()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				assertNoTransactionInProgress();
				logger.log(java.util.logging.Level.INFO, "Requesting transactions report...");
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2881211|");
				worker.setExpectedResponse("2880400");
				EcrPosPacket cmdPkt = sendData(cmdBuilder.toString());
				EcrPosPacket respPkt = waitForResponse();
				string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(java.lang.String.newhelper(respPkt.data, java.nio.charset.StandardCharsets.US_ASCII), 1), "\\|");
				if (!java.lang.String.instancehelper_equals(fields[0], "2880400"))
				{
					logger.log(java.util.logging.Level.SEVERE, "Incorrect response.");
					throw new ConnectionException("Incorrect response.");
				}
				TlvBlock tlvBlock = null;
				if (fields.Length >= 6 && (fields[4] != null))
				{
					int tlvLen = java.lang.Integer.parseInt(fields[4]);
					if (fields[5] != null && java.lang.String.instancehelper_length(fields[5]) == tlvLen)
					{
						try
						{
							TlvBlock.initialize();
							tlvBlock = new TlvBlock(hexStringToByteArray(fields[5]));
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("TLVBlock: ").append(tlvBlock.getTagCount()).append(" tags").toString());
						}
						catch (System.Exception e) when (ikvm.runtime.Util.mapException(e) is java.lang.Exception)
						{
							logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("TLV block parse error: ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
						}
					}
					else
					{
						logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("TLV block received with improper length (expected: ").append(tlvLen).append("[B])").toString());
					}
				}
				return new CutoffReport(java.lang.Integer.parseInt(fields[2]), java.lang.Integer.parseInt(fields[3]), tlvBlock, cmdPkt, respPkt);
			}
		}

		public PromptReport getMerchantProfiles()
		{
			return getPromptReport(ReportType.MERCHANT_PROFILES_LIST);
		}

		public PromptReport getLastTransactionUploadStatus()
		{
			return getPromptReport(ReportType.LAST_TRANSACTION_UPLOAD_STATUS);
		}

		/// <summary>
		/// Sends |2850011|01| and blocks for a 2851000 reply. The scanned text is the third field,
		/// or empty when the reply has fewer fields. Because the reply is captured as the expected
		/// response, it does not raise a barcode event.
		/// </summary>
		public BarcodeScan scanBarcode()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				assertNoTransactionInProgress();
				logger.log(java.util.logging.Level.INFO, "Scan barcode..");
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2850011|");
				cmdBuilder.append("01");
				cmdBuilder.append("|");
				worker.setExpectedResponse("2851000");
				EcrPosPacket cmdPkt = sendData(cmdBuilder.toString());
				EcrPosPacket respPkt = waitForResponse();
				string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(java.lang.String.newhelper(respPkt.data, java.nio.charset.StandardCharsets.US_ASCII), 1), "\\|");
				if (!java.lang.String.instancehelper_equals(fields[0], "2851000"))
				{
					logger.log(java.util.logging.Level.SEVERE, "Incorrect response.");
					throw new ConnectionException("Incorrect response.");
				}
				string result = "";
				if (fields.Length >= 3 && (fields[2] != null))
				{
					result = fields[2];
					logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Response: ").append(result).toString());
				}
				return new BarcodeScan(result, cmdPkt, respPkt);
			}
		}

		/// <summary>
		/// Sends |2850011|02| without waiting for a reply. barcodeSession is set only if the send
		/// succeeds. From then on, the Worker turns 2851000 frames into BARCODE_SCAN notifications,
		/// and the commands guarded by assertNoTransactionInProgress are refused until
		/// stopBarcodeListening.
		/// </summary>
		public void  startBarcodeListening()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				assertNoTransactionInProgress();
				logger.log(java.util.logging.Level.INFO, "Starting barcode listening...");
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2850011|");
				cmdBuilder.append("02");
				cmdBuilder.append("|");
				sendData(cmdBuilder.toString());
				this.barcodeSession = new java.lang.Object();
			}
		}

		/// <summary>
		/// Sends |2850011|03| and then clears the session. If the send throws, the session stays
		/// active and the other commands remain blocked.
		/// </summary>
		public void  stopBarcodeListening()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				if ((this.barcodeSession == null))
				{
					throw new TransactionInvalidException("no barcode session is in progress");
				}
				logger.log(java.util.logging.Level.INFO, "Finishing barcode listening...");
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2850011|");
				cmdBuilder.append("03");
				cmdBuilder.append("|");
				sendData(cmdBuilder.toString());
				this.barcodeSession = null;
			}
		}

		public bool isProcessingTransaction()
		{
			lock (APIlock)
			{
				return this.transaction != null;
			}
		}

		/// <summary>
		/// Starts a transaction and returns as soon as the start frame is sent. The outcome arrives
		/// later through the Worker as an EVENT_TRANSACTION_FINISHED, EVENT_POS_ERROR or
		/// EVENT_CONNECTION_ERROR event, each of which clears the current transaction. The checks
		/// run in order: null, connected, the same transaction again, any other work in progress,
		/// bound to another driver, and validate().
		/// </summary>
		public void dispatchTransactionAsync(Transaction transaction)
		{
			if (transaction == null)
			{
				throw new java.lang.IllegalArgumentException("no transaction provided");
			}
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				if ((this.transaction == transaction))
				{
					throw new TransactionInProgressException("This transaction is already being processed.");
				}
				assertNoTransactionInProgress();
				if (transaction.getBoundEcrPosDriver() != null && (transaction.getBoundEcrPosDriver() != this))
				{
					throw new TransactionBoundToPosException("Transaction already bound to other EcrPosDriver.");
				}
				transaction.validate();
				logger.log(java.util.logging.Level.INFO, "Dispatching new transaction...");
				transaction.bindToEcrPosDriver(this);
				// The transaction becomes current before the frame is sent, so the start packet
				// carries its ECR id and is the first entry in its own history. The Worker later
				// uses that entry as the command packet of the AuthorizationResponse.
				this.transaction = transaction;
				transaction.dispatch();
				try
				{
					sendData(buildStartExtendedFrame(transaction, false));
				}
				catch (ConnectionException)
				{
					this.transaction = null;
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the frame |2821000|99|000|0|. It returns quietly when no transaction is active or
		/// when an abort was already sent. The transaction itself stays current until the POS
		/// finishes it, and the aborted flag is set only after a successful send and cleared when
		/// the Worker ends the transaction. A send failure is printed and not thrown.
		/// </summary>
		public void  abortCurrentTransaction()
		{
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				if ((this.transaction == null))
				{
					return ;
				}
				if (this.transactionAborted)
				{
					return ;
				}
				logger.log(java.util.logging.Level.INFO, "Aborting current transaction in progress...");
				java.lang.StringBuilder cmdBuilder = new java.lang.StringBuilder();
				cmdBuilder.append("|2821000|");
				cmdBuilder.append("99");
				cmdBuilder.append("|");
				cmdBuilder.append(java.lang.String.format("%03d", new object[]{java.lang.Integer.valueOf(0)}));
				cmdBuilder.append("|");
				cmdBuilder.append(java.lang.String.format("%01d", new object[]{java.lang.Integer.valueOf(0)}));
				cmdBuilder.append("|");
				try
				{
					sendData(cmdBuilder.toString());
					this.transactionAborted = true;
				}
				catch (ConnectionException e)
				{
					java.lang.Throwable.instancehelper_printStackTrace(e);
				}
			}
		}

		/// <summary>
		/// Returns copies of the last numLastItems packets, newest first. With five stored packets
		/// p0 to p4 and a request for 3, iteration starts at index 2, and addFirst yields [p4, p3,
		/// p2]. Requests larger than the history are capped at its size, while a negative count
		/// gives a start index beyond the end and listIterator throws.
		/// </summary>
		public java.util.List getHistory(int numLastItems)
		{
			java.util.LinkedList result = new java.util.LinkedList();
			lock (this.history)
			{
				if (numLastItems > this.history.size())
				{
					numLastItems = this.history.size();
				}
				for (java.util.ListIterator it = this.history.listIterator(this.history.size() - numLastItems); it.hasNext(); )
				{
					result.addFirst(new EcrPosPacket((EcrPosPacket) it.next()));
				}
			}
			return result;
		}

		/// <summary>
		/// Returns copies of matching packets, oldest first, searching only the last 100 packets
		/// kept. A null filter returns null rather than an empty list.
		/// </summary>
		public java.util.List getHistory(string txnIdFilter)
		{
			if (txnIdFilter == null)
				return null;
			java.util.LinkedList result = new java.util.LinkedList();
			lock (this.history)
			{
				for (java.util.Iterator it = this.history.iterator(); it.hasNext(); )
				{
					EcrPosPacket packet = (EcrPosPacket) it.next();
					if (java.lang.String.instancehelper_equals(txnIdFilter, packet.getTransactionID()))
					{
						result.addLast(new EcrPosPacket(packet));
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Unlike dispatchTransactionAsync, this blocks: it sends the start frame with the reverse
		/// flag set and waits for 2810000. The given transaction is not made current, so the sent
		/// packet is tagged with no transaction id. A null argument returns null.
		/// </summary>
		public AuthorizationResponse reverseTransaction(Transaction reversedTransaction)
		{
			if (reversedTransaction == null)
				return null;
			lock (APIlock)
			{
				if (!isConnectedToPos())
				{
					throw new NotConnectedToPosException("EcrPosDriver is currently not connected to any POS.");
				}
				assertNoTransactionInProgress();
				logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Reversing transaction based on id: ").append(reversedTransaction.getEcrTransactionId()).toString());
				worker.setExpectedResponse("2810000");
				EcrPosPacket reversalCmdPkt = sendData(buildStartExtendedFrame(reversedTransaction, true));
				EcrPosPacket respPkt = waitForResponse();
				string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(java.lang.String.newhelper(respPkt.data, java.nio.charset.StandardCharsets.US_ASCII), 1), "\\|");
				if (!java.lang.String.instancehelper_equals(fields[0], "2810000"))
				{
					logger.log(java.util.logging.Level.SEVERE, "Incorrect response.");
					throw new ConnectionException("Incorrect response.");
				}
				// The third field is one-based. "3" selects CardReadType index 2, and "0" becomes
				// -1, which is replaced by 9. A value beyond the enum's range throws.
				int id = java.lang.Integer.parseInt(fields[2]) - 1;
				if (id < 0)
					id = 9;
				CardReadType cardReadTypeArg = CardReadType.values()[id];
				AuthorizationResult authorizationResultArg = null;
				// The result is matched by toString. An unmatched value leaves it null in the
				// returned response.
				for (int i = 0; i < AuthorizationResult.values().Length; i++)
				{
					if (java.lang.String.instancehelper_equals(fields[3], AuthorizationResult.values()[i].toString()))
					{
						authorizationResultArg = AuthorizationResult.values()[i];
						break;
					}
				}
				return new AuthorizationResponse(cardReadTypeArg, authorizationResultArg, null, reversalCmdPkt, respPkt);
			}
		}

		/// <summary>
		/// The logger is named after the class's full name.
		/// </summary>
		static EcrPosDriver()
		{
			logger = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<EcrPosDriver>.Value.getName());
		}

		/// <summary>
		/// The polling loop run on its own thread by restartWorkerThread. It hands replies to
		/// waitForResponse through a one-slot mailbox guarded by threadLock. Listeners run on this
		/// thread, so a synchronous command issued from inside a listener waits on a reply this
		/// loop cannot read until the listener returns.
		/// </summary>
		internal class Worker : java.lang.Object, java.lang.Runnable
		{
			
			/// <summary>
			/// Used as the event source and the notification owner. The constructor always receives
			/// the same driver for both parent and outer.
			/// </summary>
			internal EcrPosDriver parent;
			
			/// <summary>
			/// The nanoTime at the end of the previous iteration, or -1 before the first one. It
			/// measures how much time to subtract from the timer.
			/// </summary>
			internal long startTime;
			
			/// <summary>
			/// Pushed into the mailbox when the timer expires, so that a blocked waitForResponse
			/// returns.
			/// </summary>
			internal EcrPosPacket timeoutPkt;
			
			/// <summary>
			/// Guards the expected code, the captured reply and the timer for calls coming from the
			/// API thread.
			/// </summary>
			private object threadLock;
			
			/// <summary>
			/// The reply code an API call is waiting for, or null when no call is waiting.
			/// </summary>
			private string expectedMessage;
			
			/// <summary>
			/// The captured reply. Non-null means a waiter can take it with popResponse.
			/// </summary>
			private EcrPosPacket expectedMessageResponse;
			
			/// <summary>
			/// The time left in nanoseconds before the link is treated as dead. -1 means the timer
			/// is off, and it counts down only while positive.
			/// </summary>
			private long timeout;
			
			/// <summary>
			/// Volatile so the stop request from terminate on the API thread is seen by the loop,
			/// which checks it at the top of each iteration.
			/// </summary>
			private volatile bool running;
			
			internal EcrPosDriver outer;

			protected internal virtual void setTimeout(long timeout)
			{
				lock (threadLock)
				{
					this.timeout = timeout;
				}
			}

			/// <summary>
			/// Stores the reply and turns the timer off, because the waiter has been answered.
			/// </summary>
			protected internal virtual void pushResponse(EcrPosPacket pkt)
			{
				lock (threadLock)
				{
					this.expectedMessageResponse = pkt;
					this.timeout = -1L;
				}
			}

			/// <summary>
			/// Also discards any stale captured reply, so a waiter cannot pick up a reply meant for
			/// an earlier command.
			/// </summary>
			protected internal virtual void setExpectedResponse(string message)
			{
				lock (threadLock)
				{
					this.expectedMessage = message;
					this.expectedMessageResponse = null;
				}
			}

			/// <summary>
			/// parent starts as null and is set last, after the mailbox, the timer (off) and the
			/// running flag are initialised.
			/// </summary>
			public Worker(EcrPosDriver outer, EcrPosDriver parentArg)
			{
				this.outer = outer;
				parent = null;
				startTime = -1L;
				this.timeoutPkt = new EcrPosPacket(java.lang.String.instancehelper_getBytes("TIMEOUT"));
				this.threadLock = new java.lang.Object();
				this.expectedMessage = null;
				this.expectedMessageResponse = null;
				this.timeout = -1L;
				this.running = true;
				this.parent = parentArg;
			}
			
			/// <summary>
			/// The loop stops at the start of its next iteration, after the current receive and
			/// sleep.
			/// </summary>
			public virtual void  terminate()
			{
				this.running = false;
			}

			protected internal virtual long getTimeout()
			{
				lock (threadLock)
				{
					return timeout;
				}
			}

			protected internal virtual void  clearTimeout()
			{
				setTimeout(-1L);
			}

			protected internal virtual bool peekResponse()
			{
				lock (threadLock)
				{
					return this.expectedMessageResponse != null;
				}
			}

			/// <summary>
			/// Takes the reply and clears the expected code in one locked step, so the next frame
			/// with that code goes through normal dispatch.
			/// </summary>
			protected internal virtual EcrPosPacket popResponse()
			{
				lock (threadLock)
				{
					EcrPosPacket result = expectedMessageResponse;
					this.expectedMessageResponse = null;
					this.expectedMessage = null;
					return result;
				}
			}

			/// <summary>
			/// Each iteration checks the running flag and snapshots the expected code, then tries
			/// to receive one packet. A received packet is acknowledged, logged, split on '|' and
			/// added to the transaction's history, and its first field decides its handling. The
			/// iteration ends by subtracting the elapsed time from the timer and sleeping 100 ms.
			/// </summary>
			public virtual void  run()
			{
				while (true)
				{
					string expected;
					lock (threadLock)
					{
						if (!this.running)
							break;
						// A snapshot taken under the lock, so one iteration compares against a
						// single value even if the API thread changes it.
						expected = expectedMessage;
					}
					if (startTime < 0L)
						startTime = java.lang.System.nanoTime();
					EcrPosPacket pkt = null;
					string pktString = null;
					try
					{
						// A receive error is reported to listeners as EVENT_CONNECTION_ERROR, and
						// the loop keeps running.
						pkt = outer.client.receive();
						if (pkt != null)
							pktString = java.lang.String.newhelper(pkt.data, java.nio.charset.StandardCharsets.US_ASCII);
					}
					catch (NetworkException e)
					{
						logger.log(java.util.logging.Level.SEVERE, java.lang.Throwable.instancehelper_getMessage(e));
						EcrPosEvent errorEvent = new EcrPosEvent(EcrPosEventType.EVENT_CONNECTION_ERROR, parent, outer.transaction, java.lang.Throwable.instancehelper_getMessage(e));
						parent.sendEventToListeners(errorEvent);
					}
					if (pktString != null)
					{
						// Sent before any dispatch, so the POS gets its acknowledgement even if
						// handling the frame fails later.
						outer.confirmReceivedData();
						logger.log(java.util.logging.Level.INFO, "Received data:");
						logger.log(java.util.logging.Level.INFO, pktString);
						// As elsewhere, the leading '|' is removed, so fields[0] is the message
						// code.
						string[] fields = java.lang.String.instancehelper_split(java.lang.String.instancehelper_substring(pktString, 1), "\\|");
						if (outer.transaction != null)
							((TrackedOperation) outer.transaction).historyAdd(pkt);
						// While a call is waiting, a 2830010 error frame is captured for it as
						// well, so the caller fails with "Incorrect response". Because this branch
						// comes first, that error does not reach the 2830010 branch below, and the
						// transaction is not cleared or reported.
						if (expected != null && (java.lang.String.instancehelper_equals(fields[0], "2830010") || java.lang.String.instancehelper_equals(fields[0], expected)))
						{
							logger.log(java.util.logging.Level.INFO, "Finishing wait for response.");
							pushResponse(pkt);
						}
						else if (java.lang.String.instancehelper_equals(fields[0], "2851000") && outer.barcodeSession != null)
						{
							logger.log(java.util.logging.Level.INFO, "Barcode notification.");
							string barcode = "";
							if (fields.Length >= 3 && (fields[2] != null))
							{
								barcode = fields[2];
								logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("barcode: ").append(barcode).toString());
							}
							NotificationMessage notificationMessageArg = NotificationMessage.createNotification(NotificationType.BARCODE_SCAN, barcode, DisplayType.DISPLAY_CARDHOLDER_AND_CLERK, 0, parent);
							EcrPosEvent ev = new EcrPosEvent(EcrPosEventType.EVENT_NOTIFICATION_MESSAGE, parent, outer.transaction, notificationMessageArg, null);
							parent.sendEventToListeners(ev);
						}
						else if (java.lang.String.instancehelper_equals(fields[0], "2810000") && outer.transaction != null)
						{
							logger.log(java.util.logging.Level.INFO, "Transaction finished.");
							EcrPosEvent ev;
							try
							{
								int id = java.lang.Integer.parseInt(fields[2]) - 1;
								if (id < 0)
									id = 9;
								// The same one-based mapping as reverseTransaction: "0" selects
								// index 9, and "n" selects index n-1.
								CardReadType cardReadTypeArg = CardReadType.values()[id];
								AuthorizationResult authorizationResultArg = null;
								for (int i = 0; i < AuthorizationResult.values().Length; i++)
								{
									if (java.lang.String.instancehelper_equals(fields[3], AuthorizationResult.values()[i].toString()))
									{
										authorizationResultArg = AuthorizationResult.values()[i];
										break;
									}
								}
								TlvBlock tlvBlockArg = null;
								// The same TLV handling as the cut-off reports. A bad length or
								// parse error leaves the block null but still finishes the
								// transaction.
								if (fields.Length >= 6 && (fields[4] != null))
								{
									int tlvLen = java.lang.Integer.parseInt(fields[4]);
									if (fields[5] != null && java.lang.String.instancehelper_length(fields[5]) == tlvLen)
									{
										try
										{
											TlvBlock.initialize();
											tlvBlockArg = new TlvBlock(hexStringToByteArray(fields[5]));
											logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("TLVBlock: ").append(tlvBlockArg.getTagCount()).append(" tags").toString());
										}
										catch (System.Exception e) when (ikvm.runtime.Util.mapException(e) is java.lang.Exception)
										{
											logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("TLV block parse error: ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
										}
									}
									else
									{
										logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("TLV block received with improper length (expected: ").append(tlvLen).append("[B])").toString());
									}
								}
								logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("CardReadType: ").append(cardReadTypeArg.name()).toString());
								logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("AuthorizationResult: ").append(authorizationResultArg.name()).toString());
								// The command packet is the oldest entry in the transaction's
								// history, which is the start frame sent at dispatch.
								AuthorizationResponse authResponseArg = new AuthorizationResponse(cardReadTypeArg, authorizationResultArg, tlvBlockArg, (EcrPosPacket) ((TrackedOperation) outer.transaction).getHistory().get(0), pkt);
								ev = new EcrPosEvent(EcrPosEventType.EVENT_TRANSACTION_FINISHED, parent, outer.transaction, null, authResponseArg);
							}
							catch (System.Exception e) when (ikvm.runtime.Util.mapException(e) is java.lang.Exception)
							{
								// A finish frame that cannot be read (a malformed number, an unknown card read type or
								// result) ends the transaction as a POS error.
								logger.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("Finish message parse error: ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
								ev = new EcrPosEvent(EcrPosEventType.EVENT_POS_ERROR, parent, outer.transaction, null);
							}
							// The event goes out while the transaction is still set, so listeners
							// can read it. Clearing it afterwards frees the driver, which means a
							// listener that starts a new transaction from inside this event is
							// rejected as in progress.
							parent.sendEventToListeners(ev);
							outer.transaction = null;
							outer.transactionAborted = false;
							// The countdown is switched off once the transaction has ended.
							timeout = -1L;
						}
						else if (java.lang.String.instancehelper_equals(fields[0], "2820010"))
						{
							logger.log(java.util.logging.Level.INFO, "Notification message received.");
							string text = fields[2];
							DisplayType displayType = DisplayType.values()[java.lang.Integer.parseInt(fields[3])];
							NotificationType notificationType = NotificationType.values()[java.lang.Integer.parseInt(fields[4])];
							int notificationTimeout = java.lang.Integer.parseInt(fields[5]);
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("NotificationType: ").append(notificationType.name()).toString());
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Text: ").append(text).toString());
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("DisplayType: ").append(displayType.name()).toString());
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Notification timeout: ").append(java.lang.Integer.toString(notificationTimeout)).toString());
							if (outer.transaction != null || notificationType == NotificationType.BARCODE_SCAN)
							{
								NotificationMessage notificationMessageArg = NotificationMessage.createNotification(notificationType, text, displayType, notificationTimeout, parent);
								EcrPosEvent ev = new EcrPosEvent(EcrPosEventType.EVENT_NOTIFICATION_MESSAGE, parent, outer.transaction, notificationMessageArg, null);
								parent.sendEventToListeners(ev);
							}
							outer.resetTimeout();
						}
						else if (java.lang.String.instancehelper_equals(fields[0], "2820110"))
						{
							logger.log(java.util.logging.Level.INFO, "Notification message received.");
							DisplayType displayType = DisplayType.DISPLAY_CARDHOLDER_AND_CLERK;
							NotificationType notificationType = NotificationType.DISPLAY_MESSAGE;
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("NotificationType: ").append(notificationType.name()).toString());
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("DisplayType: ").append(displayType.name()).toString());
							NotificationMessage notificationMessageArg = NotificationMessage.createNotification(notificationType, null, displayType, 0, parent);
							EcrPosEvent ev = new EcrPosEvent(EcrPosEventType.EVENT_NOTIFICATION_MESSAGE, parent, outer.transaction, notificationMessageArg, null);
							parent.sendEventToListeners(ev);
							outer.resetTimeout();
						}
						else if (java.lang.String.instancehelper_equals(fields[0], "2830110"))
						{
							int requestedSeconds = java.lang.Integer.parseInt(fields[1]);
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Extension of timeout requested by POS: ").append(java.lang.Integer.toString(requestedSeconds)).append("s").toString());
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Current timer value: ").append(timeout).append("ns").toString());
							long timeoutNsArg = java.util.concurrent.TimeUnit.SECONDS.toNanos(requestedSeconds);
							logger.log(java.util.logging.Level.INFO, new java.lang.StringBuilder().append("Timer value after extension: ").append(timeoutNsArg).append("ns").toString());
							timeout = timeoutNsArg;
						}
						else if (java.lang.String.instancehelper_equals(fields[0], "2830010"))
						{
							logger.log(java.util.logging.Level.INFO, "POS error.");
							EcrPosEvent ev = new EcrPosEvent(EcrPosEventType.EVENT_POS_ERROR, parent, outer.transaction, null);
							parent.sendEventToListeners(ev);
							outer.transaction = null;
							outer.transactionAborted = false;
							timeout = -1L;
						}
					}
					// delta covers everything since the previous iteration ended: the 100 ms
					// sleep, the receive and the processing. A 3 s timer therefore runs out after
					// about 30 quiet iterations.
					long now = java.lang.System.nanoTime();
					long delta = now - startTime;
					if (outer.client != null)
					{
						if (outer.client.getType() == IConnection.ConnectionType.CHAR)
						{
							// The countdown runs only while both the setting and the timer are
							// positive. Setting the timeout to zero mid-wait freezes the timer
							// rather than clearing it.
							if ((outer.deviceInactivityTimeout > 0) && (timeout > 0))
							{
								timeout = timeout - delta;
								// On expiry, the link is closed and listeners get a "timeout"
								// connection error. The transaction is dropped, any waiter is
								// released with the TIMEOUT packet, and the loop ends, so a new
								// connectToPos is needed.
								if (timeout <= 0L)
								{
									logger.log(java.util.logging.Level.INFO, "Connection timed out!");
									outer.client.disconnect();
									EcrPosEvent ev = new EcrPosEvent(EcrPosEventType.EVENT_CONNECTION_ERROR, parent, outer.transaction, "timeout");
									parent.sendEventToListeners(ev);
									outer.transaction = null;
									outer.transactionAborted = false;
									pushResponse(timeoutPkt);
									this.running = false;
								}
							}
						}
						else if (outer.client.getType() == IConnection.ConnectionType.PACKET && (outer.messageResponseTimeout > 0) && (timeout > 0))
						{
							timeout = timeout - delta;
							if (timeout <= 0L)
							{
								logger.log(java.util.logging.Level.INFO, "Connection timed out!");
								outer.client.disconnect();
								EcrPosEvent ev = new EcrPosEvent(EcrPosEventType.EVENT_CONNECTION_ERROR, parent, outer.transaction, "timeout");
								parent.sendEventToListeners(ev);
								outer.transaction = null;
								outer.transactionAborted = false;
								pushResponse(timeoutPkt);
								this.running = false;
							}
						}
					}
					// Taken after processing and before the sleep, so the sleep counts toward the
					// next iteration's delta.
					startTime = java.lang.System.nanoTime();
					try
					{
						java.lang.Thread.sleep(100L);
					}
					catch (java.lang.InterruptedException)
					{
					}
				}
				// Resets the expectation state on exit, so nothing more is matched for an API
				// call.
				setExpectedResponse(null);
			}
		}
	}
}
