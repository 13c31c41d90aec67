/*
 * A two-value Java-style enum of card kinds, built on java.lang.Enum. Each constant pairs its name
 * and ordinal with a one-letter code, and toString returns that code, so FLEET_CARD prints as "F"
 * and LOYALTY_CARD as "L", not as their names.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public sealed class CardType : java.lang.Enum
	{
		public static CardType FLEET_CARD { get; } = new CardType("FLEET_CARD", 0, "F");

		public static CardType LOYALTY_CARD { get; } = new CardType("LOYALTY_CARD", 1, "L");

		/// <summary>
		/// Filled by the static constructor. values() hands out copies, so callers cannot reorder
		/// or replace these entries.
		/// </summary>
		private static CardType[] allValues;

		private string asciiCode;

		internal string getAsciiCode()
		{
			return this.asciiCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CardType(string name, int ordinal, string asciiCode) : base(name, ordinal)
		{
			this.asciiCode = asciiCode;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CardType[] values()
		{
			return (CardType[]) allValues.Clone();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CardType valueOf(string name)
		{
			return (CardType) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CardType>.Value, name);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return this.getAsciiCode();
		}
		
		static CardType()
		{
			allValues = new CardType[]{FLEET_CARD, LOYALTY_CARD};
		}
	}
}
