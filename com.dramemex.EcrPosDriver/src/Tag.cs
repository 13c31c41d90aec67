/*
 * Pairs a tag id with its raw value bytes and renders those bytes as text for display. Both
 * renderers follow the same contract: the formatError flag chooses between a readable placeholder
 * and null, both when the data is absent and when formatting fails.
 */
using System;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	public partial class Tag : global::java.lang.Object
	{
		private readonly Tag.TagId id;

		private readonly byte[] data;

		protected internal Tag(Tag.TagId id, byte[] data)
		{
			this.id = id;
			this.data = data;
		}

		public virtual Tag.TagId getId()
		{
			return id;
		}

		public virtual int getDataLength()
		{
			return data.Length;
		}

		public virtual byte[] getData()
		{
			return data;
		}

		/// <summary>
		/// Produces lower-case hex, two digits per byte, unlike the upper-cased TagId text; bytes
		/// 0x0A, 0xFF give "0aff".
		/// </summary>
		public virtual string getDataAsHexString(bool formatError)
		{
			if (data != null)
			{
				try
				{
					global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder(data.Length * 2);
					for (int i = 0; i < data.Length; i++)
					{
						builder.append(global::java.lang.String.format("%02x", new object[1] { global::java.lang.Byte.valueOf(data[i]) }));
					}
					return builder.toString();
				}
				catch (global::System.Exception ex)
				{
					// The caught exception is mapped to a Java exception; if it cannot be mapped
					// it is rethrown unchanged instead of being reported.
					global::java.lang.Exception error = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
					if (formatError)
					{
						return global::java.lang.String.newhelper(new global::java.lang.StringBuilder().append("<unable to print as HEX string: ").append(global::java.lang.Throwable.instancehelper_getMessage(error)).append(">").toString());
					}
					return null;
				}
			}
			if (formatError)
			{
				// Missing data yields an empty string rather than null when formatError is set.
				return global::java.lang.String.newhelper("");
			}
			return null;
		}

		public virtual string getDataAsAsciiString(bool formatError)
		{
			if (data != null)
			{
				try
				{
					global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder(data.Length * 2);
					for (int i = 0; i < data.Length; i++)
					{
						// Each byte becomes one character through %c, and no byte is filtered or
						// escaped, so non-printable values pass straight into the result.
						builder.append(global::java.lang.String.format("%c", new object[1] { global::java.lang.Byte.valueOf(data[i]) }));
					}
					return builder.toString();
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception error = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
					if (formatError)
					{
						return global::java.lang.String.newhelper(new global::java.lang.StringBuilder().append("<unable to print as ASCII string: ").append(global::java.lang.Throwable.instancehelper_getMessage(error)).append(">").toString());
					}
					return null;
				}
			}
			if (formatError)
			{
				return global::java.lang.String.newhelper("");
			}
			return null;
		}
	}
}
