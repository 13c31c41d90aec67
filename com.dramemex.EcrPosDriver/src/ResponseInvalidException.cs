/*
 * Exception that carries a message, a cause, or both. Its constructors are internal, so only code
 * in this assembly can create it, and the protected constructor lets it be rebuilt during
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace com.dramemex.EcrPosDriver
{
	[Serializable]
	public class ResponseInvalidException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		internal ResponseInvalidException(string message) : base(message)
		{
		}

		internal ResponseInvalidException(string message, System.Exception cause) : base(message, cause)
		{
		}

		internal ResponseInvalidException(System.Exception cause) : base(cause)
		{
		}

		protected ResponseInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
