/*
 * An exception for connection failures, built on java.lang.Exception, with message, cause, and
 * message-plus-cause forms. Its constructors are internal, so outside code can catch it, but only
 * code in this assembly can create it directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class ConnectionException : global::java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConnectionException(string message) : base(message)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConnectionException(string message, global::System.Exception cause) : base(message, cause)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConnectionException(global::System.Exception cause) : base(cause)
		{
		}

		/// <summary>
		/// Lets .NET serialization rebuild the exception from stored data.
		/// </summary>
		protected ConnectionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
