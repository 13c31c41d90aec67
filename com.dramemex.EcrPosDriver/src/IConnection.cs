/*
 * Declares what a connection offers: connect, disconnect, a connected check, sending a packet,
 * receiving a packet and reporting its framing type. The nested ConnectionType enum names the
 * three framings EcrPosPacket handles. The value getType returns is the kind EcrPosPacket's
 * constructors and wrap switch on. Throws attributes record the checked exceptions each method may
 * raise.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.dramemex.EcrPosDriver
{
	[Implements(new string[] { })]
	public interface IConnection
	{
		// Java-style enum with no extra data, so toString gives the plain name NONE, PACKET or
		// CHAR from java.lang.Enum.
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/IConnection$ConnectionType;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class ConnectionType : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static IConnection.ConnectionType noneType;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static IConnection.ConnectionType packetType;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static IConnection.ConnectionType charType;

			/// <summary>
			/// Backing array for values(), in ordinal order NONE 0, PACKET 1, CHAR 2;
			/// EcrPosPacket.SwitchMap sizes and indexes its table by these ordinals.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static IConnection.ConnectionType[] allTypes;

            /// <summary>
            /// Returns a clone, so callers cannot reorder or overwrite the shared array.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(11)]
			public static IConnection.ConnectionType[] values()
			{
                return (IConnection.ConnectionType[])allTypes.Clone();
			}

            [MethodImpl(MethodImplOptions.NoInlining), Signature("()V"), LineNumberTable(11)]
            private ConnectionType(string name, int ordinal) : base(name, ordinal)
			{
			}

            /// <summary>
            /// Accepts exactly NONE, PACKET or CHAR; any other text makes java.lang.Enum.valueOf
            /// throw IllegalArgumentException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(11)]
			public static IConnection.ConnectionType valueOf(string name)
			{
				return (IConnection.ConnectionType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<IConnection.ConnectionType>.Value, name);
			}

            [LineNumberTable(new byte[] { 159, 154, 112, 112, 240, 61 })]
			static ConnectionType()
			{
				noneType = new ConnectionType("NONE", 0);
				packetType = new ConnectionType("PACKET", 1);
				charType = new ConnectionType("CHAR", 2);
				allTypes = new ConnectionType[] { noneType, packetType, charType };
			}

            /// <summary>
            /// Mirrors the constants in order, so (int)__Enum.CHAR is 2, matching
            /// charType.ordinal().
            /// </summary>
            [Serializable, HideFromJava]
            public enum __Enum
			{
				NONE,
				PACKET,
				CHAR
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static IConnection.ConnectionType NONE
            {
                [HideFromJava]
                get
                {
                    return noneType;
                }
            }

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static IConnection.ConnectionType PACKET
            {
                [HideFromJava]
                get
                {
                    return packetType;
                }
            }

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static IConnection.ConnectionType CHAR
            {
                [HideFromJava]
                get
                {
                    return charType;
                }
            }
        }

		[Throws(new string[] { "com.dramemex.EcrPosDriver.NetworkException" })]
		EcrPosPacket receive();

		// Returns one of NONE, PACKET or CHAR, the values EcrPosPacket's parsing constructor, wrap
		// and getPacketWrappingLength branch on.
		IConnection.ConnectionType getType();

		[Throws(new string[] { "java.lang.IllegalArgumentException", "java.io.IOException" })]
		void connect();

		[Throws(new string[] { "com.dramemex.EcrPosDriver.NotConnectedToPosException" })]
		void disconnect();

		bool isConnected();

		[Throws(new string[] { "com.dramemex.EcrPosDriver.NetworkException" })]
		void send(EcrPosPacket packet);
	}
}
