/*
 * Exception type, derived from java.lang.Exception, that only forwards a message, a cause, or both
 * to its base constructors and adds no state of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class NotConnectedToPosException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 153, 105 })]
		public NotConnectedToPosException(string message)
			: base(message)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 156, 106 })]
		public NotConnectedToPosException(string message, Exception throwable)
			: base(message, throwable)
		{
		}

		[LineNumberTable(new byte[] { 159, 159, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NotConnectedToPosException(Exception throwable)
			: base(throwable)
		{
		}

		/// <summary>
		/// Deserialization constructor that goes with the [Serializable] attribute, so .NET
		/// serialization can rebuild an instance from SerializationInfo.
		/// </summary>
		[HideFromJava]
		protected NotConnectedToPosException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
