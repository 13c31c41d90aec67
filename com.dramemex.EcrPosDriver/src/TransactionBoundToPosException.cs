/*
 * Declares a checked exception derived from java.lang.Exception. Its three internal constructors
 * take a message, a cause, or both and forward them unchanged to the base class, so only code in
 * this assembly can raise it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class TransactionBoundToPosException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		[LineNumberTable(new byte[] {159, 153, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionBoundToPosException(string message) : base(message)
		{
		}

		[LineNumberTable(new byte[] {159, 157, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionBoundToPosException(string message, Exception cause) : base(message, cause)
		{
		}

		[LineNumberTable(new byte[] {159, 161, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionBoundToPosException(Exception cause) : base(cause)
		{
		}

		/// <summary>
		/// Hidden from Java, this constructor is reached only through .NET serialization when an
		/// instance is rebuilt from stored data.
		/// </summary>
		[HideFromJava]
		protected TransactionBoundToPosException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
