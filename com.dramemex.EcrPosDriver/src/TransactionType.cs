/*
 * Defines a fixed set of nineteen transaction kinds as a Java-style enum, each constant pairing
 * its name and ordinal with a two-character code. The static initializer creates every constant
 * once, in declaration order, and records them in allValues. The uppercase properties expose those
 * instances, values() hands out a copy of that array, and valueOf finds a constant by its name.
 * toString returns the two-character code instead of the name, so converting a constant to a
 * string yields its code.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// A sealed subclass of java.lang.Enum; the Signature and Modifiers attributes present it to
	/// Java code as a final enum of its own type.
	/// </summary>
	[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/TransactionType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
	[Serializable]
	public sealed class TransactionType : java.lang.Enum
	{
		/// <summary>
		/// A .NET enum hidden from Java whose members are declared in the same order as the
		/// ordinals passed in the static initializer. Each member's numeric value, 0 for SALE up to
		/// 18 for CARD_REGISTRATION, therefore equals the ordinal of the matching constant.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			SALE,
			SALE_WITH_CASHBACK,
			CASH_FROM_POS,
			PREAUTHORIZATION,
			PREAUTHORIZATION_COMPLETION,
			CREDIT_TRANSACTION,
			ACTIVATION_OF_SERVICE_MODE,
			DEACTIVATION_OF_SERVICE_MODE,
			CARD_VERIFICATION,
			INCREASE_PREAUTHORIZATION,
			REDUCE_PREAUTHORIZATION,
			CANCEL_PREAUTHORIZATION,
			FLEET_CARD_SALE,
			LOYALTY_CARD,
			CARD_ACTIVATION,
			REPLENISHMENT,
			BALANCE_INQUIRY,
			SALE_WITH_REGISTRATION,
			CARD_REGISTRATION
		}

		/// <summary>
		/// Backing fields for the constants, assigned only in the static initializer. The Modifiers
		/// attribute presents them to Java as public static final, and the public properties below
		/// give .NET callers read access.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType sale;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType saleWithCashback;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType cashFromPos;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType preauthorization;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType preauthorizationCompletion;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType creditTransaction;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType activationOfServiceMode;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType deactivationOfServiceMode;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType cardVerification;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType increasePreauthorization;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType reducePreauthorization;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType cancelPreauthorization;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType fleetCardSale;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType loyaltyCard;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType cardActivation;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType replenishment;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType balanceInquiry;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType saleWithRegistration;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TransactionType cardRegistration;

		/// <summary>
		/// The two-character code given to the constructor and returned by getAsciiCode and
		/// toString. Codes mix digits and capital letters, as in "00" or "1S".
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string asciiCode;

		/// <summary>
		/// Every constant in ordinal order. It is kept private so that values() can hand out copies
		/// without callers altering this array.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static TransactionType[] allValues;

		/// <summary>
		/// Returns the instance created in the static initializer; every uppercase property in this
		/// class follows the same pattern for its own field.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType SALE
		{
			[HideFromJava]
			get
			{
				return sale;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType SALE_WITH_CASHBACK
		{
			[HideFromJava]
			get
			{
				return saleWithCashback;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType CASH_FROM_POS
		{
			[HideFromJava]
			get
			{
				return cashFromPos;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType PREAUTHORIZATION
		{
			[HideFromJava]
			get
			{
				return preauthorization;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType PREAUTHORIZATION_COMPLETION
		{
			[HideFromJava]
			get
			{
				return preauthorizationCompletion;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType CREDIT_TRANSACTION
		{
			[HideFromJava]
			get
			{
				return creditTransaction;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType ACTIVATION_OF_SERVICE_MODE
		{
			[HideFromJava]
			get
			{
				return activationOfServiceMode;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType DEACTIVATION_OF_SERVICE_MODE
		{
			[HideFromJava]
			get
			{
				return deactivationOfServiceMode;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType CARD_VERIFICATION
		{
			[HideFromJava]
			get
			{
				return cardVerification;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType INCREASE_PREAUTHORIZATION
		{
			[HideFromJava]
			get
			{
				return increasePreauthorization;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType REDUCE_PREAUTHORIZATION
		{
			[HideFromJava]
			get
			{
				return reducePreauthorization;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType CANCEL_PREAUTHORIZATION
		{
			[HideFromJava]
			get
			{
				return cancelPreauthorization;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType FLEET_CARD_SALE
		{
			[HideFromJava]
			get
			{
				return fleetCardSale;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType LOYALTY_CARD
		{
			[HideFromJava]
			get
			{
				return loyaltyCard;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType CARD_ACTIVATION
		{
			[HideFromJava]
			get
			{
				return cardActivation;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType REPLENISHMENT
		{
			[HideFromJava]
			get
			{
				return replenishment;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType BALANCE_INQUIRY
		{
			[HideFromJava]
			get
			{
				return balanceInquiry;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType SALE_WITH_REGISTRATION
		{
			[HideFromJava]
			get
			{
				return saleWithRegistration;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TransactionType CARD_REGISTRATION
		{
			[HideFromJava]
			get
			{
				return cardRegistration;
			}
		}

		/// <summary>
		/// Runs once before the type is first used, creating each constant with its name, its
		/// ordinal from 0 to 18 in declaration order, and its code. Ordinals do not follow code
		/// order: CARD_VERIFICATION has ordinal 8 but code "06", and comparing two constants
		/// compares their ordinals.
		/// </summary>
		[LineNumberTable(new byte[] {159, 149, 117, 117, 117, 117, 117, 117, 117, 117, 117, 118, 118, 118, 118, 118, 118, 118, 118, 118, 246, 45})]
		static TransactionType()
		{
			sale = new TransactionType("SALE", 0, "00");
			saleWithCashback = new TransactionType("SALE_WITH_CASHBACK", 1, "09");
			cashFromPos = new TransactionType("CASH_FROM_POS", 2, "12");
			// Codes need not be all digits. PREAUTHORIZATION uses "1S", and the related
			// completion, increase, reduce and cancel kinds use "1T", "1U", "1V" and "1W".
			preauthorization = new TransactionType("PREAUTHORIZATION", 3, "1S");
			preauthorizationCompletion = new TransactionType("PREAUTHORIZATION_COMPLETION", 4, "1T");
			creditTransaction = new TransactionType("CREDIT_TRANSACTION", 5, "20");
			activationOfServiceMode = new TransactionType("ACTIVATION_OF_SERVICE_MODE", 6, "31");
			deactivationOfServiceMode = new TransactionType("DEACTIVATION_OF_SERVICE_MODE", 7, "32");
			cardVerification = new TransactionType("CARD_VERIFICATION", 8, "06");
			increasePreauthorization = new TransactionType("INCREASE_PREAUTHORIZATION", 9, "1U");
			reducePreauthorization = new TransactionType("REDUCE_PREAUTHORIZATION", 10, "1V");
			cancelPreauthorization = new TransactionType("CANCEL_PREAUTHORIZATION", 11, "1W");
			fleetCardSale = new TransactionType("FLEET_CARD_SALE", 12, "2F");
			loyaltyCard = new TransactionType("LOYALTY_CARD", 13, "3F");
			cardActivation = new TransactionType("CARD_ACTIVATION", 14, "15");
			replenishment = new TransactionType("REPLENISHMENT", 15, "17");
			balanceInquiry = new TransactionType("BALANCE_INQUIRY", 16, "07");
			saleWithRegistration = new TransactionType("SALE_WITH_REGISTRATION", 17, "0R");
			cardRegistration = new TransactionType("CARD_REGISTRATION", 18, "1R");
			// Lists the constants in ordinal order, so allValues[i].ordinal() equals i. Adding a
			// constant means extending this array, the __Enum members and the ordinal sequence
			// together.
			allValues = new TransactionType[19]
			{
				sale,
				saleWithCashback,
				cashFromPos,
				preauthorization,
				preauthorizationCompletion,
				creditTransaction,
				activationOfServiceMode,
				deactivationOfServiceMode,
				cardVerification,
				increasePreauthorization,
				reducePreauthorization,
				cancelPreauthorization,
				fleetCardSale,
				loyaltyCard,
				cardActivation,
				replenishment,
				balanceInquiry,
				saleWithRegistration,
				cardRegistration
			};
		}

		/// <summary>
		/// Returns the code rather than the constant name, so SALE_WITH_CASHBACK prints as "09"
		/// while name() still gives "SALE_WITH_CASHBACK".
		/// </summary>
		[LineNumberTable((ushort)38)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return getAsciiCode();
		}

		/// <summary>
		/// Exposes the code only within this assembly; it returns the same value as toString.
		/// </summary>
		internal string getAsciiCode()
		{
			return asciiCode;
		}

		/// <summary>
		/// Passes the name and ordinal to java.lang.Enum and stores the code. The constructor is
		/// private, so no code outside this class can create more instances beyond those built in
		/// the static initializer.
		/// </summary>
		[Signature("(Ljava/lang/String;)V")]
		[LineNumberTable(new byte[] {159, 171, 106, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TransactionType(string name, int ordinal, string asciiCode)
			: base(name, ordinal)
		{
			this.asciiCode = asciiCode;
		}

		/// <summary>
		/// Returns a fresh copy of allValues on each call, so a caller can change the returned
		/// array without affecting later calls.
		/// </summary>
		[LineNumberTable((ushort)6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TransactionType[] values()
		{
			return (TransactionType[])allValues.Clone();
		}

		/// <summary>
		/// Finds a constant by its name, not its code, through java.lang.Enum.valueOf:
		/// valueOf("SALE") returns sale, but valueOf("00") throws IllegalArgumentException.
		/// </summary>
		[LineNumberTable((ushort)6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TransactionType valueOf(string name)
		{
			return (TransactionType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<TransactionType>.Value, name);
		}
	}
}
