/*
 * Checked exception, derived from java.lang.Exception, that carries a message, a cause, or both.
 * Its three constructors are internal, so only code in this assembly can raise it, and the
 * protected constructor lets .NET serialization rebuild an instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class AlreadyConnectedToPosException : java.lang.Exception
	{
		/// <summary>
		/// Java serialization version. Keep it fixed so serialized instances stay compatible.
		/// </summary>
		private const long serialVersionUID = -6369479398436648523L;

		[LineNumberTable(new byte[]
		{
			159, 153,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AlreadyConnectedToPosException(string message)
			: base(message)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 157,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AlreadyConnectedToPosException(string message, Exception cause)
			: base(message, cause)
		{
		}

		[LineNumberTable(new byte[] { 159, 161, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AlreadyConnectedToPosException(Exception cause)
			: base(cause)
		{
		}

		[HideFromJava]
		protected AlreadyConnectedToPosException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
