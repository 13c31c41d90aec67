/*
 * Java-style enum of seven report kinds, each paired with a short code: "01" to "05", "99", and
 * "U" for UNKNOWN. toString returns that code instead of the constant name, while valueOf still
 * resolves by name. The static constructor creates the constants in ordinal order and then fills
 * allValues, which values() copies for callers. The public static properties return the shared
 * instances, and the nested __Enum mirrors the names and order.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/ReportType;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class ReportType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType merchantProfilesList;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType customerSatisfactionOpinion;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType loyaltyAuthenticationData;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType lastTransactionUploadStatus;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType valueEnteredByTheCustomer;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType requestedData;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ReportType unknown;

		/// <summary>
		/// Code returned by toString. Unlike the constant name, it is a two-digit string, or "U"
		/// for UNKNOWN.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string asciiCode;

		/// <summary>
		/// Constants in ordinal order, assigned after all seven have been created.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static ReportType[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureClassInitialized()
		{
		}

		internal string getAsciiCode()
		{
			return asciiCode;
		}

		/// <summary>
		/// Clones on every call so callers cannot alter the shared allValues array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6)]
		public static ReportType[] values()
		{
			return (ReportType[])allValues.Clone();
		}

		/// <summary>
		/// Example: REQUESTED_DATA.toString() gives "99", whereas name() gives "REQUESTED_DATA".
		/// </summary>
		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return getAsciiCode();
		}

		[Signature("(Ljava/lang/String;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 159, 106, 103 })]
		private ReportType(string name, int ordinal, string code)
			: base(name, ordinal)
		{
			asciiCode = code;
		}

		/// <summary>
		/// Looks up by constant name only, so valueOf("99") throws IllegalArgumentException because
		/// no constant is named "99". Finding a constant from its code means scanning values() and
		/// comparing getAsciiCode().
		/// </summary>
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ReportType valueOf(string name)
		{
			return (ReportType)java.lang.Enum.valueOf(ClassLiteral<ReportType>.Value, name);
		}

		/// <summary>
		/// Codes jump from "05" to "99" and end with "U", so an ordinal cannot be turned into a
		/// code by arithmetic. UNKNOWN has ordinal 6 and comes last in allValues and in __Enum.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 149, 117, 117, 117, 117, 117, 117, 245, 57 })]
		static ReportType()
		{
			merchantProfilesList = new ReportType("MERCHANT_PROFILES_LIST", 0, "01");
			customerSatisfactionOpinion = new ReportType("CUSTOMER_SATISFACTION_OPINION", 1, "02");
			loyaltyAuthenticationData = new ReportType("LOYALTY_AUTHENTICATION_DATA", 2, "03");
			lastTransactionUploadStatus = new ReportType("LAST_TRANSACTION_UPLOAD_STATUS", 3, "04");
			valueEnteredByTheCustomer = new ReportType("VALUE_ENTERED_BY_THE_CUSTOMER", 4, "05");
			requestedData = new ReportType("REQUESTED_DATA", 5, "99");
			unknown = new ReportType("UNKNOWN", 6, "U");
			allValues = new ReportType[]
			{
				merchantProfilesList,
				customerSatisfactionOpinion,
				loyaltyAuthenticationData,
				lastTransactionUploadStatus,
				valueEnteredByTheCustomer,
				requestedData,
				unknown
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType MERCHANT_PROFILES_LIST
		{
			[HideFromJava]
			get
			{
				return merchantProfilesList;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType CUSTOMER_SATISFACTION_OPINION
		{
			[HideFromJava]
			get
			{
				return customerSatisfactionOpinion;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType LOYALTY_AUTHENTICATION_DATA
		{
			[HideFromJava]
			get
			{
				return loyaltyAuthenticationData;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType LAST_TRANSACTION_UPLOAD_STATUS
		{
			[HideFromJava]
			get
			{
				return lastTransactionUploadStatus;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType VALUE_ENTERED_BY_THE_CUSTOMER
		{
			[HideFromJava]
			get
			{
				return valueEnteredByTheCustomer;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType REQUESTED_DATA
		{
			[HideFromJava]
			get
			{
				return requestedData;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ReportType UNKNOWN
		{
			[HideFromJava]
			get
			{
				return unknown;
			}
		}

		/// <summary>
		/// Integer values match the ordinals above, from MERCHANT_PROFILES_LIST = 0 to UNKNOWN = 6,
		/// not the text codes.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			MERCHANT_PROFILES_LIST,
			CUSTOMER_SATISFACTION_OPINION,
			LOYALTY_AUTHENTICATION_DATA,
			LAST_TRANSACTION_UPLOAD_STATUS,
			VALUE_ENTERED_BY_THE_CUSTOMER,
			REQUESTED_DATA,
			UNKNOWN
		}
	}
}
