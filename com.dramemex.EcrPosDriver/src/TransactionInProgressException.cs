/*
 * Declares a checked exception built on java.lang.Exception. Its message, cause and
 * message-plus-cause constructors are internal, so only this assembly can create it, and each
 * forwards its arguments to the base class without change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class TransactionInProgressException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		[LineNumberTable(new byte[] {159, 153, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionInProgressException(string message) : base(message)
		{
		}

		[LineNumberTable(new byte[] {159, 157, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionInProgressException(string message, Exception cause) : base(message, cause)
		{
		}

		[LineNumberTable(new byte[] {159, 161, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionInProgressException(Exception cause) : base(cause)
		{
		}

		/// <summary>
		/// Hidden from Java, this constructor exists so .NET serialization can rebuild an instance
		/// from stored data.
		/// </summary>
		[HideFromJava]
		protected TransactionInProgressException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
