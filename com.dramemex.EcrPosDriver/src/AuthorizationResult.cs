/*
 * Java-style enumeration of the seventeen outcomes an authorization can report, each paired with a
 * four-character ASCII code. The static constructor builds every constant once with its name,
 * ordinal and code, then stores them in allValues in ordinal order, and values() hands out copies
 * of that array. The constants are held in internal lowercase fields and exposed through public
 * uppercase read-only properties. toString returns the code, not the constant name, so printing a
 * constant yields "4400" instead of "ORIGINAL_TRANSACTION_NOT_FOUND".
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
	[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/AuthorizationResult;>;")]
	public sealed class AuthorizationResult : java.lang.Enum
	{
		/// <summary>
		/// Each constant lives in an internal field that only the static constructor assigns.
		/// Callers outside the assembly reach it through the matching uppercase property.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult approval;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult refusal;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult originalTransactionNotFound;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult originalTransactionSettled;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult originalTransactionNotApproved;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult amountOfOriginalTransactionAndReversalDoNotMatch;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult unableToCompleteTransaction;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult multimerchantConfIncorrectOrSelectedMerchantProfileUnsupported;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult terminalBatchFull;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult unableToReadLoyaltyCard;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult cardNotRecognizedAsLoyaltyCard;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult cardNotRecognizedAsFleetCard;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult chipError;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult cardExpired;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult preauthorizationNotFound;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult availablePreauthorizationAmountTooSmall;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static AuthorizationResult lastTransactionUnavailable;

		/// <summary>
		/// Four-character code returned by getAsciiCode and toString, fixed for each constant when
		/// it is built.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string asciiCode;

		/// <summary>
		/// Every constant in ordinal order. It stays private and is only copied out, so no caller
		/// can reorder or replace the shared array.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static AuthorizationResult[] allValues;

		/// <summary>
		/// Each uppercase property returns the same instance on every call, so reference comparison
		/// with == is enough to test an outcome.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult APPROVAL
		{
			[HideFromJava]
			get
			{
				return approval;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult REFUSAL
		{
			[HideFromJava]
			get
			{
				return refusal;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult ORIGINAL_TRANSACTION_NOT_FOUND
		{
			[HideFromJava]
			get
			{
				return originalTransactionNotFound;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult ORIGINAL_TRANSACTION_SETTLED
		{
			[HideFromJava]
			get
			{
				return originalTransactionSettled;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult ORIGINAL_TRANSACTION_NOT_APPROVED
		{
			[HideFromJava]
			get
			{
				return originalTransactionNotApproved;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult AMOUNT_OF_ORIGINAL_TRANSACTION_AND_REVERSAL_DO_NOT_MATCH
		{
			[HideFromJava]
			get
			{
				return amountOfOriginalTransactionAndReversalDoNotMatch;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult UNABLE_TO_COMPLETE_TRANSACTION
		{
			[HideFromJava]
			get
			{
				return unableToCompleteTransaction;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult MULTIMERCHANT_CONF_INCORRECT_OR_SELECTED_MERCHANT_PROFILE_UNSUPPORTED
		{
			[HideFromJava]
			get
			{
				return multimerchantConfIncorrectOrSelectedMerchantProfileUnsupported;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult TERMINAL_BATCH_FULL
		{
			[HideFromJava]
			get
			{
				return terminalBatchFull;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult UNABLE_TO_READ_LOYALTY_CARD
		{
			[HideFromJava]
			get
			{
				return unableToReadLoyaltyCard;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult CARD_NOT_RECOGNIZED_AS_LOYALTY_CARD
		{
			[HideFromJava]
			get
			{
				return cardNotRecognizedAsLoyaltyCard;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult CARD_NOT_RECOGNIZED_AS_FLEET_CARD
		{
			[HideFromJava]
			get
			{
				return cardNotRecognizedAsFleetCard;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult CHIP_ERROR
		{
			[HideFromJava]
			get
			{
				return chipError;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult CARD_EXPIRED
		{
			[HideFromJava]
			get
			{
				return cardExpired;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult PREAUTHORIZATION_NOT_FOUND
		{
			[HideFromJava]
			get
			{
				return preauthorizationNotFound;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult AVAILABLE_PREAUTHORIZATION_AMOUNT_TOO_SMALL
		{
			[HideFromJava]
			get
			{
				return availablePreauthorizationAmountTooSmall;
			}
		}

		/// <summary>
		/// Its code, 9000, is the only one outside the 0000, 1000 and 4400 to 4601 codes used by
		/// the other constants.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static AuthorizationResult LAST_TRANSACTION_UNAVAILABLE
		{
			[HideFromJava]
			get
			{
				return lastTransactionUnavailable;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 149, 117, 117, 117,
			117, 117, 117, 117, 117, 117,
			118, 118, 118, 118, 118, 118,
			118, 246, 47
		})]
		static AuthorizationResult()
		{
			// Ordinals run from 0 to 16 in the order of these assignments and must match the
			// positions in allValues below. The third argument is the code that toString returns.
			approval = new AuthorizationResult("APPROVAL", 0, "0000");
			refusal = new AuthorizationResult("REFUSAL", 1, "1000");
			originalTransactionNotFound = new AuthorizationResult("ORIGINAL_TRANSACTION_NOT_FOUND", 2, "4400");
			originalTransactionSettled = new AuthorizationResult("ORIGINAL_TRANSACTION_SETTLED", 3, "4401");
			originalTransactionNotApproved = new AuthorizationResult("ORIGINAL_TRANSACTION_NOT_APPROVED", 4, "4402");
			amountOfOriginalTransactionAndReversalDoNotMatch = new AuthorizationResult("AMOUNT_OF_ORIGINAL_TRANSACTION_AND_REVERSAL_DO_NOT_MATCH", 5, "4403");
			unableToCompleteTransaction = new AuthorizationResult("UNABLE_TO_COMPLETE_TRANSACTION", 6, "4407");
			multimerchantConfIncorrectOrSelectedMerchantProfileUnsupported = new AuthorizationResult("MULTIMERCHANT_CONF_INCORRECT_OR_SELECTED_MERCHANT_PROFILE_UNSUPPORTED", 7, "4408");
			// Codes do not follow ordinal order here. Ordinals 8, 9 and 10 carry 4411, 4409 and
			// 4410, so sorting by code and sorting by ordinal give different sequences.
			terminalBatchFull = new AuthorizationResult("TERMINAL_BATCH_FULL", 8, "4411");
			unableToReadLoyaltyCard = new AuthorizationResult("UNABLE_TO_READ_LOYALTY_CARD", 9, "4409");
			cardNotRecognizedAsLoyaltyCard = new AuthorizationResult("CARD_NOT_RECOGNIZED_AS_LOYALTY_CARD", 10, "4410");
			cardNotRecognizedAsFleetCard = new AuthorizationResult("CARD_NOT_RECOGNIZED_AS_FLEET_CARD", 11, "4500");
			chipError = new AuthorizationResult("CHIP_ERROR", 12, "4501");
			cardExpired = new AuthorizationResult("CARD_EXPIRED", 13, "4502");
			preauthorizationNotFound = new AuthorizationResult("PREAUTHORIZATION_NOT_FOUND", 14, "4600");
			availablePreauthorizationAmountTooSmall = new AuthorizationResult("AVAILABLE_PREAUTHORIZATION_AMOUNT_TOO_SMALL", 15, "4601");
			// Ordinal 16 is the highest. A new constant needs the next ordinal and an entry at the
			// end of allValues, or values() and ordinal() will disagree.
			lastTransactionUnavailable = new AuthorizationResult("LAST_TRANSACTION_UNAVAILABLE", 16, "9000");
			// Built after all constants are assigned, so no entry is null.
			allValues = new AuthorizationResult[]
			{
				approval, refusal, originalTransactionNotFound, originalTransactionSettled,
				originalTransactionNotApproved, amountOfOriginalTransactionAndReversalDoNotMatch,
				unableToCompleteTransaction, multimerchantConfIncorrectOrSelectedMerchantProfileUnsupported,
				terminalBatchFull, unableToReadLoyaltyCard, cardNotRecognizedAsLoyaltyCard,
				cardNotRecognizedAsFleetCard, chipError, cardExpired, preauthorizationNotFound,
				availablePreauthorizationAmountTooSmall, lastTransactionUnavailable
			};
		}

		/// <summary>
		/// This method has no body. Calling it still makes the runtime run the static constructor
		/// first, because a type with an explicit static constructor is initialized before any of
		/// its static members is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void initializeClass()
		{
		}

		/// <summary>
		/// Internal accessor for the code. Outside the assembly the code is reachable only through
		/// toString.
		/// </summary>
		internal string getAsciiCode()
		{
			return asciiCode;
		}

		/// <summary>
		/// The constructor is private, so the seventeen constants built by the static constructor
		/// are the only instances. Name and ordinal go to java.lang.Enum.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 169, 106, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)V")]
		private AuthorizationResult(string name, int ordinal, string asciiCode)
			: base(name, ordinal)
		{
			// Stored without checks. The static constructor passes a four-character string for
			// every constant.
			this.asciiCode = asciiCode;
		}

		/// <summary>
		/// Returns a fresh shallow copy on each call, so changing the returned array leaves
		/// allValues and later calls untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)6)]
		public static AuthorizationResult[] values()
		{
			// Clone copies only the array. Its elements are the same shared constant instances.
			return (AuthorizationResult[])allValues.Clone();
		}

		/// <summary>
		/// Looks up by constant name, not by code. valueOf("REFUSAL") returns REFUSAL, while
		/// valueOf("1000") throws IllegalArgumentException, as java.lang.Enum.valueOf does for any
		/// name without a match.
		/// </summary>
		[LineNumberTable((ushort)6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AuthorizationResult valueOf(string name)
		{
			// ClassLiteral supplies the java.lang.Class of this type for the lookup. A null name
			// makes Enum.valueOf throw NullPointerException.
			return (AuthorizationResult)java.lang.Enum.valueOf(ClassLiteral<AuthorizationResult>.Value, name);
		}

		/// <summary>
		/// Replaces the Java default of returning the name. APPROVAL.toString() gives "0000", while
		/// name() still gives "APPROVAL".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)36)]
		public override string toString()
		{
			// Delegates to getAsciiCode, so the two always agree.
			return getAsciiCode();
		}
	}
}
