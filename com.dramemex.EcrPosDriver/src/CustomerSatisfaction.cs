using System;
using System.Runtime.CompilerServices;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public sealed class CustomerSatisfaction : java.lang.Enum
	{
		public static global::com.dramemex.EcrPosDriver.CustomerSatisfaction NEGATIVE { get; } = new global::com.dramemex.EcrPosDriver.CustomerSatisfaction("NEGATIVE", 0, "NEGATIVE");

		public static global::com.dramemex.EcrPosDriver.CustomerSatisfaction NEUTRAL { get; } = new global::com.dramemex.EcrPosDriver.CustomerSatisfaction("NEUTRAL", 1, "NEUTRAL");

		public static global::com.dramemex.EcrPosDriver.CustomerSatisfaction POSITIVE { get; } = new global::com.dramemex.EcrPosDriver.CustomerSatisfaction("POSITIVE", 2, "POSITIVE");

		private static global::com.dramemex.EcrPosDriver.CustomerSatisfaction[] allValues;

		private string asciiCode;

		internal string getAsciiCode()
		{
			return this.asciiCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CustomerSatisfaction(string name, int ordinal, string asciiCode) : base(name, ordinal)
		{
			this.asciiCode = asciiCode;
			GC.KeepAlive(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.dramemex.EcrPosDriver.CustomerSatisfaction[] values()
		{
			// Cloned so that changing the result leaves the shared array intact.
			return (global::com.dramemex.EcrPosDriver.CustomerSatisfaction[]) allValues.Clone();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.dramemex.EcrPosDriver.CustomerSatisfaction valueOf(string name)
		{
			return (global::com.dramemex.EcrPosDriver.CustomerSatisfaction) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::com.dramemex.EcrPosDriver.CustomerSatisfaction>.Value, name);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return this.getAsciiCode();
		}
		
		static CustomerSatisfaction()
		{
			// Order must follow the ordinals 0 to 2 given to the constructors, since values()
			// returns this order.
			allValues = new CustomerSatisfaction[]{NEGATIVE, NEUTRAL, POSITIVE};
		}
	}
}
