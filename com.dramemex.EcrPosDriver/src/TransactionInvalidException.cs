/*
 * Declares a checked exception extending java.lang.Exception. Only code in this assembly can raise
 * it, through internal constructors that hand a message, a cause, or both straight to the base
 * class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class TransactionInvalidException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		[LineNumberTable(new byte[] {159, 153, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionInvalidException(string message) : base(message)
		{
		}

		[LineNumberTable(new byte[] {159, 157, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionInvalidException(string message, Exception cause) : base(message, cause)
		{
		}

		[LineNumberTable(new byte[] {159, 161, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionInvalidException(Exception cause) : base(cause)
		{
		}

		/// <summary>
		/// Hidden from Java, this constructor lets .NET serialization rebuild an instance from
		/// stored data.
		/// </summary>
		[HideFromJava]
		protected TransactionInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
