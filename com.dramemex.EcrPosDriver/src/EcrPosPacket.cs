/*
 * Holds one message moved over an IConnection: a timestamp, an origin flag, an optional
 * transaction id and a payload byte array. It also converts between that payload and the bytes on
 * the wire. The parsing constructor strips framing by connection type, and wrap adds it back.
 * PACKET uses a two-byte big-endian length prefix, and CHAR puts a start byte, an end byte and a
 * check byte around the payload. NONE keeps the bytes as they are when parsing, but wrap returns
 * null for it. SwitchMap turns a ConnectionType into the case number each switch here branches on.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.dramemex.EcrPosDriver
{
    [Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public class EcrPosPacket : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		internal java.sql.Timestamp timestampField;

		// Values stored in originator: the payload constructor sets 0 and the raw-data
		// constructors set 1.
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int PACKET_ORIGIN_ECR = 0;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int PACKET_ORIGIN_POS = 1;

		internal int originatorField;

		internal byte[] dataField;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private const long serialVersionUID = -693959620233272452L;

		// Null for parsed packets until updateTransactionID sets it; the payload and copy
		// constructors set it directly.
		[Modifiers(Modifiers.Private)]
        private string transactionId;

        // Copies the payload into a fresh array, so the two packets never share a data buffer; the
        // Timestamp object and the transaction id are shared by reference.
        [LineNumberTable(new byte[] { 51, 104, 108, 108, 108, 114, 124 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal EcrPosPacket(EcrPosPacket other)
		{
			this.timestampField = other.timestamp;
			this.originatorField = other.originator;
            this.transactionId = other.transactionId;
			this.dataField = new byte[other.data.Length];
			ByteCodeHelper.arraycopy_primitive_1(other.data, 0, this.dataField, 0, this.dataField.Length);
		}

        // Goes through the NONE branch of the main constructor, so every byte of rawData becomes
        // payload and originator is 1.
        [LineNumberTable(new byte[] { 48, 112 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal EcrPosPacket(byte[] rawData) : this(IConnection.ConnectionType.noneType, rawData, rawData.Length)
		{
		}

		protected internal virtual void updateTransactionID(string id)
		{
            this.transactionId = id;
        }

		public virtual string getTransactionID()
		{
            return this.transactionId;
        }

        // Builds a packet with originator 0 and the current time from a payload that holds no
        // framing. The payload is copied, so later changes to the caller's array do not reach the
        // packet.
        [LineNumberTable(new byte[] { 159, 164, 104, 117, 103, 135, 99, 112, 109, 119 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal EcrPosPacket(string referenceTransactionId, byte[] payload)
		{
			this.timestampField = new java.sql.Timestamp(java.lang.System.currentTimeMillis());
			this.originatorField = 0;
            this.transactionId = referenceTransactionId;

            if (payload == null)
            {
                throw new java.lang.IllegalArgumentException("EcrPosPacket with no payload provided: must not happen");
            }

            this.dataField = new byte[payload.Length];
			ByteCodeHelper.arraycopy_primitive_1(payload, 0, this.dataField, 0, this.dataField.Length);
		}

        // Parses received bytes, reading only the first length entries of rawData, so a larger
        // read buffer can be passed. Input shorter than two bytes is rejected before the type is
        // looked at, even for NONE.
        [LineNumberTable(new byte[]
		{
			11, 104, 117, 103, 135, 99, 112, 100, 144, 159,
			4, 106, 102, 127, 24, 108, 111, 194, 100, 108,
			111, 162, 108, 209
		}), MethodImpl(MethodImplOptions.NoInlining)]
        public EcrPosPacket(IConnection.ConnectionType type, byte[] rawData, int length)
		{
            this.timestampField = new java.sql.Timestamp(java.lang.System.currentTimeMillis());
            this.originatorField = 1;
            this.transactionId = null;

            if (rawData == null)
            {
                throw new java.lang.IllegalArgumentException("EcrPosPacket with no rawData provided: must not happen");
			}

			if (length < 2)
			{
				throw new java.lang.IllegalArgumentException("EcrPosPacket with too short buffer provided");
			}

			switch (SwitchMap.connectionTypeCases[type.ordinal()])
			{
			case 1:
			{
				// PACKET: the first two bytes give a big-endian payload length. With rawData
				// starting 0x00 0x05 and length 9, payloadLength is 5, so bytes 2 to 6 are copied
				// and the rest are ignored. Fewer than 5 bytes after the header throws.
				int payloadLength = rawData[0] << 8 | rawData[1];
				if (length - 2 < payloadLength)
				{
					throw new java.lang.RuntimeException("not enough data received: " + (length - 2) + " < " + payloadLength);
				}

				this.dataField = new byte[payloadLength];
				ByteCodeHelper.arraycopy_primitive_1(rawData, 2, this.dataField, 0, payloadLength);
				break;
			}
			case 2:
			{
				// CHAR: drops the first byte and the last two, matching the start, end and check
				// bytes that wrap adds; with length 6 the payload is bytes 1 to 3.
				int payloadLength = length - 3;
				this.dataField = new byte[payloadLength];
				ByteCodeHelper.arraycopy_primitive_1(rawData, 1, this.dataField, 0, payloadLength);
				break;
			}
			default:
				// NONE, or any type without a SwitchMap entry, keeps all length bytes unchanged.
				this.dataField = new byte[length];
				ByteCodeHelper.arraycopy_primitive_1(rawData, 0, this.dataField, 0, length);
				break;
			}
		}

        // Returns how many framing bytes wrap adds: 2 for PACKET and 3 for CHAR, except that wrap
        // sends a one-byte CHAR payload bare. NONE's SwitchMap slot stays 0, so it reaches no case
        // and keeps the initial 0.
        [LineNumberTable(new byte[]
		{
			159, 176, 98, 157, 98, 130, 98, 130, 162
		}), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static int getPacketWrappingLength(IConnection.ConnectionType type)
		{
			int result = 0;
			switch (SwitchMap.connectionTypeCases[type.ordinal()])
			{
			case 1:
				result = 2;
				break;
			case 2:
				result = 3;
				break;
			case 3:
				result = 0;
				break;
			}

			return result;
		}

        [LineNumberTable(50)]
		protected internal virtual int getPacketLength()
		{
			return this.dataField.Length;
		}

        [LineNumberTable(new byte[] { 45, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		public EcrPosPacket(IConnection.ConnectionType type, byte[] rawData)
            : this(type, rawData, rawData.Length)
		{
		}

        // Builds the bytes to send for the given connection type; for NONE no case matches, so the
        // result is null.
        [LineNumberTable(new byte[] {
			64, 98, 159, 1, 111, 115, 113, 117, 133, 138,
			103, 144, 111, 111, 117, 103, 104, 100, 107, 140,
			226, 69
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] wrap(IConnection.ConnectionType type)
		{
			byte[] frame = null;
			switch (SwitchMap.connectionTypeCases[type.ordinal()])
			{
			case 1:
				// The length goes out as two big-endian bytes: a 300-byte payload gives 0x01 then
				// 0x2C, and the frame is 302 bytes.
				frame = new byte[2 + this.dataField.Length];
				frame[0] = (byte)(this.dataField.Length >> 8 & 255);
				frame[1] = (byte)(this.dataField.Length & 255);
				ByteCodeHelper.arraycopy_primitive_1(this.dataField, 0, frame, 2, this.dataField.Length);
				break;
			case 2:
				// A one-byte payload is sent as that byte alone, with no start, end or check byte.
				if (this.dataField.Length == 1)
				{
					frame = new byte[1] { this.dataField[0] };
					break;
				}

				// body holds the payload plus the end byte, and frame adds the start byte in front
				// and the check byte after. A 4-byte payload therefore gives a 5-byte body and a
				// 7-byte frame.
				byte[] body = new byte[1 + this.dataField.Length];
				frame = new byte[3 + this.dataField.Length];
				ByteCodeHelper.arraycopy_primitive_1(this.dataField, 0, body, 0, this.dataField.Length);
				// The end marker must be in body before the check byte is computed. The check
				// covers payload plus end marker, not the start marker.
				body[body.Length - 1] = SerialConnection.ETX;
				byte lrc = Util.calculateLRC(body);
				frame[0] = SerialConnection.STX;
				ByteCodeHelper.arraycopy_primitive_1(body, 0, frame, 1, body.Length);
				frame[frame.Length - 1] = lrc;
				break;
			}
			return frame;
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.sql.Timestamp timestamp
		{
			[HideFromJava]
			get
			{
				return this.timestampField;
			}
			[HideFromJava]
			private set
			{
				this.timestampField = value;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
        public int originator
		{
			[HideFromJava]
			get
			{
				return this.originatorField;
			}
			[HideFromJava]
			private set
			{
				this.originatorField = value;
			}
		}

		// Returns the live payload array, so changes a caller makes are seen by the packet and by
		// later wrap calls.
		[Modifiers(Modifiers.Public | Modifiers.Final)]
        public byte[] data
		{
			[HideFromJava]
			get
			{
				return this.dataField;
			}
			[HideFromJava]
			private set
			{
				this.dataField = value;
			}
		}

		// Writes the object's fields into info through the runtime's Java serialization support.
		[System.Security.SecurityCritical]
        [HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		// Forwards to the protected virtual method, so a subclass override also runs when
		// serialization goes through ISerializable.
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
            this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected EcrPosPacket(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		// Maps each ConnectionType ordinal to a case number: PACKET to 1 and CHAR to 2. Every
		// other ordinal keeps the array's default of 0.
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal class SwitchMap : java.lang.Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] connectionTypeCases;

            [LineNumberTable(35)]
			static SwitchMap()
			{
				connectionTypeCases = new int[IConnection.ConnectionType.values().Length];
				try
				{
					connectionTypeCases[IConnection.ConnectionType.packetType.ordinal()] = 1;
				}
                catch (Exception ex)
				{
					// Only a NoSuchFieldError is swallowed, leaving that slot at 0; any other
					// exception is rethrown and makes the type initializer fail.
					if (ByteCodeHelper.MapException<java.lang.NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}

				try
				{
					connectionTypeCases[IConnection.ConnectionType.charType.ordinal()] = 2;
				}
                catch (Exception ex)
				{
					if (ByteCodeHelper.MapException<java.lang.NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
			}
		}
	}
}
