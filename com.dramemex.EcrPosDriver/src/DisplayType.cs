/*
 * A Java-style enum of four display targets for a notification message: cardholder and clerk,
 * cardholder only, clerk only, or none. Each code equals the constant's name, so toString, which
 * returns the code, matches name().
 */
using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public sealed class DisplayType : java.lang.Enum
	{
		public static DisplayType DISPLAY_CARDHOLDER_AND_CLERK { get; } = new DisplayType("DISPLAY_CARDHOLDER_AND_CLERK", 0, "DISPLAY_CARDHOLDER_AND_CLERK");

		public static DisplayType DISPLAY_CARDHOLDER { get; } = new DisplayType("DISPLAY_CARDHOLDER", 1, "DISPLAY_CARDHOLDER");

		public static DisplayType DISPLAY_CLERK { get; } = new DisplayType("DISPLAY_CLERK", 2, "DISPLAY_CLERK");

		public static DisplayType DISPLAY_NONE { get; } = new DisplayType("DISPLAY_NONE", 3, "DISPLAY_NONE");

		/// <summary>
		/// Set by the static constructor after the property initializers have created the
		/// constants. It keeps declaration order, so each index equals the constant's ordinal.
		/// </summary>
		private static DisplayType[] allValues;
		
		private string asciiCode;

		internal string getAsciiCode()
		{
			return this.asciiCode;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DisplayType(string name, int ordinal, string asciiCode) : base(name, ordinal)
		{
			this.asciiCode = asciiCode;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DisplayType[] values()
		{
			// Returns a copy, so a caller changing the array leaves allValues intact.
			return (DisplayType[]) allValues.Clone();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DisplayType valueOf(string name)
		{
			// Resolves the constant by its declared name through java.lang.Enum.valueOf.
			return (DisplayType) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<DisplayType>.Value, name);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return getAsciiCode();
		}
		
		static DisplayType()
		{
			allValues = new DisplayType[]{DISPLAY_CARDHOLDER_AND_CLERK, DISPLAY_CARDHOLDER, DISPLAY_CLERK, DISPLAY_NONE};
		}
	}
}
