/*
 * Holds a tag's identifying bytes with an optional functionality label and a lanranix flag;
 * equality, hashing and the text form depend only on the bytes.
 */
using System;

namespace com.dramemex.EcrPosDriver
{
	public partial class Tag
	{
		public class TagId : global::java.lang.Object
		{
			private readonly byte[] tagId;

			private readonly string functionality;

			private readonly bool lanranixTag;

			public TagId(byte[] tagId, string functionality)
			{
				this.tagId = tagId;
				this.functionality = functionality;
				lanranixTag = false;
			}

			public TagId(byte[] tagId, string functionality, bool lanranix)
			{
				this.tagId = tagId;
				this.functionality = functionality;
				lanranixTag = lanranix;
			}

			/// <summary>
			/// Leaves functionality null, so getFunctionality returns null for ids built this way.
			/// </summary>
			protected internal TagId(byte[] tagId, bool lanranix)
			{
				this.tagId = tagId;
				functionality = null;
				lanranixTag = lanranix;
			}

			public virtual byte[] getTagId()
			{
				return tagId;
			}

			/// <summary>
			/// Renders each byte as two hex digits and upper-cases the result, e.g. bytes 0x9F,
			/// 0x02 give "9F02".
			/// </summary>
			public override string toString()
			{
				global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder(tagId.Length * 2);
				for (int i = 0; i < tagId.Length; i++)
				{
					builder.append(global::java.lang.String.format("%02x", new object[1] { global::java.lang.Byte.valueOf(tagId[i]) }));
				}
				return global::java.lang.String.instancehelper_toUpperCase(builder.toString());
			}

			public virtual string getFunctionality()
			{
				return functionality;
			}

			public virtual bool isLanranixTag()
			{
				return lanranixTag;
			}

			public virtual int getTagIdLen()
			{
				return tagId.Length;
			}

			/// <summary>
			/// Compares only the byte contents, so two ids with equal bytes but a different
			/// functionality or flag are equal.
			/// </summary>
			public override bool equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}
				Tag.TagId other = (Tag.TagId)obj;
				return global::java.util.Arrays.equals(tagId, other.tagId);
			}

			/// <summary>
			/// Matches equals by hashing only the bytes; a null array gives 53 * 3 = 159.
			/// </summary>
			public override int hashCode()
			{
				int hash = 3;
				hash = 53 * hash + (tagId == null ? 0 : global::java.util.Arrays.hashCode(tagId));
				return hash;
			}
		}
	}
}
