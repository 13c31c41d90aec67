/*
 * Declares a checked exception, a subclass of java.lang.Exception, that only code inside this
 * assembly can create, because its message, cause and message-plus-cause constructors are
 * internal. Each constructor passes its arguments unchanged to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class TransactionAlreadyDispatchedException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		[LineNumberTable(new byte[] {159, 153, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionAlreadyDispatchedException(string message) : base(message)
		{
		}

		[LineNumberTable(new byte[] {159, 157, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionAlreadyDispatchedException(string message, Exception cause) : base(message, cause)
		{
		}

		[LineNumberTable(new byte[] {159, 161, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TransactionAlreadyDispatchedException(Exception cause) : base(cause)
		{
		}

		/// <summary>
		/// Hidden from Java, this constructor is used only by .NET serialization to rebuild an
		/// instance from stored data.
		/// </summary>
		[HideFromJava]
		protected TransactionAlreadyDispatchedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
