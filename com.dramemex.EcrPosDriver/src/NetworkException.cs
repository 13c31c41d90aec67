using System;
using System.Runtime.Serialization;

namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// A failure to send or receive on an established link, raised by the sockets and connections.
	/// </summary>
	[Serializable]
	public class NetworkException : java.lang.Exception
	{
		private const long serialVersionUID = -6369479398436648523L;

		internal NetworkException(string message) : base(message)
		{
		}

		internal NetworkException(string message, Exception cause) : base(message, cause)
		{
		}

		protected NetworkException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
