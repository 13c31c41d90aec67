/*
 * Java-style enum of ten notification kinds, each carrying a text code that for every constant
 * here equals its own name. The static constructor builds the constants in declaration order,
 * giving them ordinals 0 to 9, and then fills allValues, which values() hands out as a copy.
 * toString returns the code rather than the inherited name, while valueOf resolves by constant
 * name through java.lang.Enum. The public static properties expose the shared instances, and the
 * nested __Enum repeats the same names in the same order.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// The private constructor is called only from the static constructor, so these ten constants
	/// are the only instances and can be compared by reference.
	/// </summary>
	[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/NotificationType;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class NotificationType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType displayMessage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionYesNo;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionAmount;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionCommercialCode;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionAuthorizationCode;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionChooseOption;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionChooseMerchantProfile;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType decisionAnyKey;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType displayMessageStop;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static NotificationType barcodeScan;

		/// <summary>
		/// Text returned by toString. It is identical to the constant name for every entry, so
		/// editing one code would make toString differ from name() while valueOf still matches on
		/// the name.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string asciiCode;

		/// <summary>
		/// Holds the constants in ordinal order and is assigned last in the static constructor,
		/// after every constant exists.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static NotificationType[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureClassInitialized()
		{
		}

		/// <summary>
		/// Returns a fresh clone on every call, so a caller that writes into the array cannot
		/// replace or reorder the shared allValues.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6)]
		public static NotificationType[] values()
		{
			return (NotificationType[])allValues.Clone();
		}

		internal string getAsciiCode()
		{
			return asciiCode;
		}

		/// <summary>
		/// The name and ordinal go to java.lang.Enum, which supplies name(), ordinal() and
		/// comparison order; code is kept separately as the text for toString.
		/// </summary>
		[Signature("(Ljava/lang/String;)V")]
		[LineNumberTable(new byte[] { 159, 162, 106, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private NotificationType(string name, int ordinal, string code)
			: base(name, ordinal)
		{
			asciiCode = code;
		}

		/// <summary>
		/// Matches the constant name, e.g. "DECISION_AMOUNT", not the code. An unknown name makes
		/// java.lang.Enum.valueOf throw IllegalArgumentException.
		/// </summary>
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NotificationType valueOf(string name)
		{
			return (NotificationType)java.lang.Enum.valueOf(ClassLiteral<NotificationType>.Value, name);
		}

		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return getAsciiCode();
		}

		/// <summary>
		/// Ordinals run 0 to 9 in the order written here, and allValues and the nested __Enum list
		/// the same order. Adding or moving a constant means updating all three together.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 149, 117, 117, 117, 117, 117, 117, 117, 117, 117, 246, 54 })]
		static NotificationType()
		{
			displayMessage = new NotificationType("DISPLAY_MESSAGE", 0, "DISPLAY_MESSAGE");
			decisionYesNo = new NotificationType("DECISION_YES_NO", 1, "DECISION_YES_NO");
			decisionAmount = new NotificationType("DECISION_AMOUNT", 2, "DECISION_AMOUNT");
			decisionCommercialCode = new NotificationType("DECISION_COMMERCIAL_CODE", 3, "DECISION_COMMERCIAL_CODE");
			decisionAuthorizationCode = new NotificationType("DECISION_AUTHORIZATION_CODE", 4, "DECISION_AUTHORIZATION_CODE");
			decisionChooseOption = new NotificationType("DECISION_CHOOSE_OPTION", 5, "DECISION_CHOOSE_OPTION");
			decisionChooseMerchantProfile = new NotificationType("DECISION_CHOOSE_MERCHANT_PROFILE", 6, "DECISION_CHOOSE_MERCHANT_PROFILE");
			decisionAnyKey = new NotificationType("DECISION_ANY_KEY", 7, "DECISION_ANY_KEY");
			displayMessageStop = new NotificationType("DISPLAY_MESSAGE_STOP", 8, "DISPLAY_MESSAGE_STOP");
			barcodeScan = new NotificationType("BARCODE_SCAN", 9, "BARCODE_SCAN");
			allValues = new NotificationType[]
			{
				displayMessage,
				decisionYesNo,
				decisionAmount,
				decisionCommercialCode,
				decisionAuthorizationCode,
				decisionChooseOption,
				decisionChooseMerchantProfile,
				decisionAnyKey,
				displayMessageStop,
				barcodeScan
			};
		}

		/// <summary>
		/// Each accessor returns the single shared instance created in the static constructor,
		/// never a new object.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DISPLAY_MESSAGE
		{
			[HideFromJava]
			get
			{
				return displayMessage;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_YES_NO
		{
			[HideFromJava]
			get
			{
				return decisionYesNo;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_AMOUNT
		{
			[HideFromJava]
			get
			{
				return decisionAmount;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_COMMERCIAL_CODE
		{
			[HideFromJava]
			get
			{
				return decisionCommercialCode;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_AUTHORIZATION_CODE
		{
			[HideFromJava]
			get
			{
				return decisionAuthorizationCode;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_CHOOSE_OPTION
		{
			[HideFromJava]
			get
			{
				return decisionChooseOption;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_CHOOSE_MERCHANT_PROFILE
		{
			[HideFromJava]
			get
			{
				return decisionChooseMerchantProfile;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DECISION_ANY_KEY
		{
			[HideFromJava]
			get
			{
				return decisionAnyKey;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType DISPLAY_MESSAGE_STOP
		{
			[HideFromJava]
			get
			{
				return displayMessageStop;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static NotificationType BARCODE_SCAN
		{
			[HideFromJava]
			get
			{
				return barcodeScan;
			}
		}

		/// <summary>
		/// Plain .NET enum with the same names in the same order, so each member's integer value
		/// equals the matching constant's ordinal, from DISPLAY_MESSAGE = 0 to BARCODE_SCAN = 9.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			DISPLAY_MESSAGE,
			DECISION_YES_NO,
			DECISION_AMOUNT,
			DECISION_COMMERCIAL_CODE,
			DECISION_AUTHORIZATION_CODE,
			DECISION_CHOOSE_OPTION,
			DECISION_CHOOSE_MERCHANT_PROFILE,
			DECISION_ANY_KEY,
			DISPLAY_MESSAGE_STOP,
			BARCODE_SCAN
		}
	}
}
