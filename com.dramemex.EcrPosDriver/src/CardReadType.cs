/*
 * Java-style enumeration of the ten card read results, each paired with an ASCII code. For nine
 * constants the code is the same text as the constant name. Only CARD_DATA_ERROR differs, with
 * code "NOK". The static constructor builds each constant once and stores them in allValues in
 * ordinal order. toString returns the code, so CARD_DATA_ERROR prints as "NOK" while the rest
 * print their own names.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/CardReadType;>;")]
	public sealed class CardReadType : java.lang.Enum
	{
		/// <summary>
		/// Constants are internal fields set only by the static constructor and exposed through the
		/// uppercase properties below.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType magneticCardInMagstripeReader;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType emvCardInMagstripeReader;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType emvCardInIccReader;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType cardDataEnteredManuallyToPos;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType iccFailedFallbackAllowed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType iccFailedFallbackNotAllowed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType cardDataError;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType timeout;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType magneticCardInContactlessReader;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CardReadType iccCardInContactlessReader;

		/// <summary>
		/// Text returned by getAsciiCode and toString. It equals the name for every constant except
		/// CARD_DATA_ERROR.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string asciiCode;

		/// <summary>
		/// All ten constants in ordinal order. values() copies it, and the array itself is never
		/// handed out.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
		private static CardReadType[] allValues;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType MAGNETIC_CARD_IN_MAGSTRIPE_READER
		{
			[HideFromJava]
			get
			{
				return magneticCardInMagstripeReader;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType EMV_CARD_IN_MAGSTRIPE_READER
		{
			[HideFromJava]
			get
			{
				return emvCardInMagstripeReader;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType EMV_CARD_IN_ICC_READER
		{
			[HideFromJava]
			get
			{
				return emvCardInIccReader;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType CARD_DATA_ENTERED_MANUALLY_TO_POS
		{
			[HideFromJava]
			get
			{
				return cardDataEnteredManuallyToPos;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType ICC_FAILED_FALLBACK_ALLOWED
		{
			[HideFromJava]
			get
			{
				return iccFailedFallbackAllowed;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType ICC_FAILED_FALLBACK_NOT_ALLOWED
		{
			[HideFromJava]
			get
			{
				return iccFailedFallbackNotAllowed;
			}
		}

		/// <summary>
		/// Its code is "NOK", not its name, so CARD_DATA_ERROR.toString() returns "NOK".
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType CARD_DATA_ERROR
		{
			[HideFromJava]
			get
			{
				return cardDataError;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType TIMEOUT
		{
			[HideFromJava]
			get
			{
				return timeout;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType MAGNETIC_CARD_IN_CONTACTLESS_READER
		{
			[HideFromJava]
			get
			{
				return magneticCardInContactlessReader;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CardReadType ICC_CARD_IN_CONTACTLESS_READER
		{
			[HideFromJava]
			get
			{
				return iccCardInContactlessReader;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 149, 117, 117, 117,
			117, 117, 117, 117, 117, 117,
			246, 54
		})]
		static CardReadType()
		{
			// Ordinals run from 0 to 9 in assignment order and must match the positions in
			// allValues. The third argument is the code that toString returns.
			magneticCardInMagstripeReader = new CardReadType("MAGNETIC_CARD_IN_MAGSTRIPE_READER", 0, "MAGNETIC_CARD_IN_MAGSTRIPE_READER");
			emvCardInMagstripeReader = new CardReadType("EMV_CARD_IN_MAGSTRIPE_READER", 1, "EMV_CARD_IN_MAGSTRIPE_READER");
			emvCardInIccReader = new CardReadType("EMV_CARD_IN_ICC_READER", 2, "EMV_CARD_IN_ICC_READER");
			cardDataEnteredManuallyToPos = new CardReadType("CARD_DATA_ENTERED_MANUALLY_TO_POS", 3, "CARD_DATA_ENTERED_MANUALLY_TO_POS");
			iccFailedFallbackAllowed = new CardReadType("ICC_FAILED_FALLBACK_ALLOWED", 4, "ICC_FAILED_FALLBACK_ALLOWED");
			iccFailedFallbackNotAllowed = new CardReadType("ICC_FAILED_FALLBACK_NOT_ALLOWED", 5, "ICC_FAILED_FALLBACK_NOT_ALLOWED");
			// The one constant whose code differs from its name. Any code that maps text back to a
			// constant must treat "NOK" separately.
			cardDataError = new CardReadType("CARD_DATA_ERROR", 6, "NOK");
			timeout = new CardReadType("TIMEOUT", 7, "TIMEOUT");
			magneticCardInContactlessReader = new CardReadType("MAGNETIC_CARD_IN_CONTACTLESS_READER", 8, "MAGNETIC_CARD_IN_CONTACTLESS_READER");
			iccCardInContactlessReader = new CardReadType("ICC_CARD_IN_CONTACTLESS_READER", 9, "ICC_CARD_IN_CONTACTLESS_READER");
			// Filled only after all ten fields are set, so it holds no null entries.
			allValues = new CardReadType[]
			{
				magneticCardInMagstripeReader, emvCardInMagstripeReader, emvCardInIccReader,
				cardDataEnteredManuallyToPos, iccFailedFallbackAllowed, iccFailedFallbackNotAllowed,
				cardDataError, timeout, magneticCardInContactlessReader, iccCardInContactlessReader
			};
		}

		/// <summary>
		/// This method has no body. Calling it makes the runtime run the static constructor, since
		/// an explicit static constructor runs before any static member is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void initializeClass()
		{
		}

		/// <summary>
		/// Internal accessor. Outside the assembly the code is reachable only through toString.
		/// </summary>
		internal string getAsciiCode()
		{
			return asciiCode;
		}

		/// <summary>
		/// The constructor is private, so only the ten constants above exist. Name and ordinal go
		/// to java.lang.Enum.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 162, 106, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)V")]
		private CardReadType(string name, int ordinal, string asciiCode)
			: base(name, ordinal)
		{
			this.asciiCode = asciiCode;
		}

		/// <summary>
		/// Each call returns a new shallow copy of allValues, so callers can change it freely.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)6)]
		public static CardReadType[] values()
		{
			return (CardReadType[])allValues.Clone();
		}

		/// <summary>
		/// Matches the constant name only. valueOf("TIMEOUT") works because name and code coincide,
		/// but valueOf("NOK") throws IllegalArgumentException; use "CARD_DATA_ERROR" for that
		/// constant.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)6)]
		public static CardReadType valueOf(string name)
		{
			return (CardReadType)java.lang.Enum.valueOf(ClassLiteral<CardReadType>.Value, name);
		}

		/// <summary>
		/// Returns the code instead of the Java default name. name() still gives "CARD_DATA_ERROR"
		/// where toString() gives "NOK".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)29)]
		public override string toString()
		{
			return getAsciiCode();
		}
	}
}
