/*
 * A three-value Java-style enum for a customer's satisfaction rating, ordered NEGATIVE, NEUTRAL,
 * POSITIVE by ordinal. Each constant's code equals its name, so toString and name() give the same
 * text.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public sealed class CustomerSatisfaction : java.lang.Enum
	{
		public static CustomerSatisfaction NEGATIVE { get; } = new CustomerSatisfaction("NEGATIVE", 0, "NEGATIVE");

		public static CustomerSatisfaction NEUTRAL { get; } = new CustomerSatisfaction("NEUTRAL", 1, "NEUTRAL");

		public static CustomerSatisfaction POSITIVE { get; } = new CustomerSatisfaction("POSITIVE", 2, "POSITIVE");

		/// <summary>
		/// Assigned in the static constructor, which runs after the property initializers above. It
		/// therefore holds the three constants in ordinal order rather than nulls.
		/// </summary>
		private static CustomerSatisfaction[] allValues;

		private string asciiCode;

		internal string getAsciiCode()
		{
			return this.asciiCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CustomerSatisfaction(string name, int ordinal, string asciiCode) : base(name, ordinal)
		{
			this.asciiCode = asciiCode;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CustomerSatisfaction[] values()
		{
			return (CustomerSatisfaction[]) allValues.Clone();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CustomerSatisfaction valueOf(string name)
		{
			// Looks the constant up by its declared name, not by the code that toString returns.
			return (CustomerSatisfaction) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CustomerSatisfaction>.Value, name);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return this.getAsciiCode();
		}
		
		static CustomerSatisfaction()
		{
			allValues = new CustomerSatisfaction[]{NEGATIVE, NEUTRAL, POSITIVE};
		}
	}
}
