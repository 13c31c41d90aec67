/*
 * Defines the five event kinds an EcrPosEvent can carry, as a Java-style enum class whose
 * constants are built once in the static constructor. Each constant stores a text code, and
 * toString returns that code; here every code matches its constant's name. values and valueOf give
 * array and name lookup. The nested __Enum and the read-only static properties expose the same
 * constants to .NET callers, in the same order.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.dramemex.EcrPosDriver
{
    [Serializable]
	[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/EcrPosEventType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class EcrPosEventType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EcrPosEventType notificationMessage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EcrPosEventType transactionFinished;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EcrPosEventType connectionTimeout;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EcrPosEventType connectionError;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EcrPosEventType posError;

		/// <summary>
		/// Text returned by toString and getAsciiCode; set once in the private constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private string asciiCode;

		/// <summary>
		/// Backing array for values(), in ordinal order 0 to 4; it is filled last in the static
		/// constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static EcrPosEventType[] allTypes;

        internal string getAsciiCode()
		{
			return this.asciiCode;
		}

        /// <summary>
        /// name and ordinal go to java.lang.Enum, which uses them for name(), ordinal() and valueOf
        /// lookup; asciiCode is kept separately for toString.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 157, 106, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/String;)V")]
        private EcrPosEventType(string name, int ordinal, string asciiCode) : base(name, ordinal)
		{
			this.asciiCode = asciiCode;
		}

        /// <summary>
        /// Returns a new clone on every call, so a caller that writes into the result cannot change
        /// the shared array that later calls copy.
        /// </summary>
        [LineNumberTable(6), MethodImpl(MethodImplOptions.NoInlining)]
        public static EcrPosEventType[] values()
		{
			return (EcrPosEventType[])EcrPosEventType.allTypes.Clone();
		}

        /// <summary>
        /// Matches the constant name such as EVENT_POS_ERROR, not the .NET field name posError; an
        /// unknown name makes java.lang.Enum.valueOf throw IllegalArgumentException.
        /// </summary>
        [LineNumberTable(6), MethodImpl(MethodImplOptions.NoInlining)]
        public static EcrPosEventType valueOf(string name)
		{
			return (EcrPosEventType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<EcrPosEventType>.Value, name);
		}

        [LineNumberTable(24), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
		{
			return this.getAsciiCode();
		}

        /// <summary>
        /// Creates the constants with ordinals 0 to 4 before building allTypes; building the array
        /// first would fill it with nulls.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 149, 117, 117, 117, 117, 245, 59 })]
		static EcrPosEventType()
		{
			EcrPosEventType.notificationMessage = new EcrPosEventType("EVENT_NOTIFICATION_MESSAGE", 0, "EVENT_NOTIFICATION_MESSAGE");
			EcrPosEventType.transactionFinished = new EcrPosEventType("EVENT_TRANSACTION_FINISHED", 1, "EVENT_TRANSACTION_FINISHED");
			EcrPosEventType.connectionTimeout = new EcrPosEventType("EVENT_CONNECTION_TIMEOUT", 2, "EVENT_CONNECTION_TIMEOUT");
			EcrPosEventType.connectionError = new EcrPosEventType("EVENT_CONNECTION_ERROR", 3, "EVENT_CONNECTION_ERROR");
			EcrPosEventType.posError = new EcrPosEventType("EVENT_POS_ERROR", 4, "EVENT_POS_ERROR");
			EcrPosEventType.allTypes = new EcrPosEventType[] { EcrPosEventType.notificationMessage, EcrPosEventType.transactionFinished, EcrPosEventType.connectionTimeout, EcrPosEventType.connectionError, EcrPosEventType.posError };
		}

        /// <summary>
        /// Mirrors the constants by name and position, so (int)__Enum.EVENT_CONNECTION_ERROR is 3,
        /// the same as connectionError.ordinal().
        /// </summary>
        [Serializable, HideFromJava]
        public enum __Enum
		{
			EVENT_NOTIFICATION_MESSAGE,
			EVENT_TRANSACTION_FINISHED,
			EVENT_CONNECTION_TIMEOUT,
			EVENT_CONNECTION_ERROR,
			EVENT_POS_ERROR
		}

		/// <summary>
		/// Each property hands back the single instance made in the static constructor, so repeated
		/// reads are reference-equal.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EcrPosEventType EVENT_NOTIFICATION_MESSAGE
        {
            [HideFromJava]
            get
            {
                return EcrPosEventType.notificationMessage;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EcrPosEventType EVENT_TRANSACTION_FINISHED
        {
            [HideFromJava]
            get
            {
                return EcrPosEventType.transactionFinished;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EcrPosEventType EVENT_CONNECTION_TIMEOUT
        {
            [HideFromJava]
            get
            {
                return EcrPosEventType.connectionTimeout;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EcrPosEventType EVENT_CONNECTION_ERROR
        {
            [HideFromJava]
            get
            {
                return EcrPosEventType.connectionError;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EcrPosEventType EVENT_POS_ERROR
        {
            [HideFromJava]
            get
            {
                return EcrPosEventType.posError;
            }
        }
    }
}
