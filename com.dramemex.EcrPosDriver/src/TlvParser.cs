/*
 * Parses a byte block of tag-length-value records into Tag objects, handling one- and two-byte tag
 * ids and several length encodings. validateBlock walks the whole block once and checks that every
 * tag, length and value fits inside the array. findAllTags and findFirstTag call it first and then
 * repeat the same walk. On that walk they build each TagId and swap in the entry found in the
 * lookup map under its string form. findAllTags collects every record with a copy of its value,
 * while findFirstTag stops at the first id equal to the one requested.
 */
using System.Runtime.CompilerServices;
using java.security;
using java.util;

namespace com.dramemex.EcrPosDriver
{
	internal class TlvParser : java.lang.Object
	{
		[IKVM.Attributes.Signature("([BLjava/util/Map<Ljava/lang/String;Lcom/dramemex/EcrPosDriver/Tag$TagId;>;)Lja" +
		                           "va/util/List<Lcom/dramemex/EcrPosDriver/Tag;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static List findAllTags(byte[] responseTlv, Map lookup)
		{
			// Rejects null input, input under two bytes, or input whose declared lengths overrun
			// the array, before any Tag is built.
			validateBlock(responseTlv);
			ArrayList tags = new ArrayList();
			int index = 0;
			while (index < responseTlv.Length)
			{
				Tag.TagId tagId;
				// A first byte whose low five bits are all set, for example 0x9F or 0x5F, starts a
				// two-byte tag id.
				if ((responseTlv[index] & 0x1F) == 0x1F)
				{
					if (index >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}
					tagId = new Tag.TagId(new byte[] { responseTlv[index], responseTlv[index + 1] }, false);
					// The lookup map is keyed by the id's string form. On a hit the mapped TagId
					// replaces the parsed one, and that mapped id decides the length format and
					// ends up in the Tag.
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}

					index += 2;
				}
				else if ((responseTlv[index] & 0x80) != 0x80 &&
				         ((responseTlv[index] & 0x1A) == 0x1A || (responseTlv[index] & 0x1B) == 0x1B ||
				          (responseTlv[index] & 0x1C) == 0x1C))
				{
					if (index >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}
					// This branch takes bytes with the high bit clear and bits 0x18 plus 0x02 or
					// 0x04 set, such as 0x1A or 0x5C. These form a two-byte id built with the flag
					// set to true.
					tagId = new Tag.TagId(new byte[] { responseTlv[index], responseTlv[index + 1] }, true);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					index += 2;
				}
				else
				{
					// Any other byte, such as 0x9A or 0x50, is a one-byte id.
					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[index]
					}, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					index++;
				}

				int length;
				// An id reporting isLanranixTag takes a fixed two-byte big-endian length, so 0x01
				// 0x02 gives 258.
				if (tagId.isLanranixTag())
				{
					length = (responseTlv[index++] << 8) + responseTlv[index++];
				}
				else if ((responseTlv[index] & 0x80) == 0x80)
				{
					// A length byte with the high bit set uses the extended form. Bits 0x81 select
					// one following length byte, otherwise bits 0x82 select two big-endian bytes,
					// and the marker byte itself is skipped. For example, 0x81 0xC8 gives 200.
					if ((responseTlv[index] & 0x81) == 0x81)
					{
						index++;
						length = responseTlv[index++];
					}
					else if ((responseTlv[index] & 0x82) == 0x82)
					{
						index++;
						length = (responseTlv[index++] << 8) + responseTlv[index++];
					}
					else
					{
						throw new InvalidParameterException("invalid data length field for extended EMV tag");
					}
				}
				else
				{
					// Short form: the high bit is clear, so the byte itself is the length, and
					// 0x05 means five bytes.
					length = responseTlv[index++] & 0x7F;
				}

				// The bounds are checked again here because the length format was chosen from the
				// mapped id, which validateBlock never sees.
				if (tagId == null || index + length > responseTlv.Length)
				{
					throw new InvalidParameterException("not enough data for the tag data");
				}

				// The value is copied, so the returned Tag does not share the input array.
				tags.add(new Tag(tagId, Arrays.copyOfRange(responseTlv, index, index + length)));
				index += length;
			}

			return tags;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void validateBlock(byte[] receivedTlv)
		{
			// Fewer than two bytes cannot hold even a one-byte tag and its length byte.
			if (receivedTlv == null || receivedTlv.Length < 2)
			{
				throw new InvalidParameterException("no data provided");
			}

			int index = 0;
			while (index < receivedTlv.Length)
			{
				int lanranixTag = 0;
				if ((receivedTlv[index] & 0x1F) == 0x1F)
				{
					if (index >= receivedTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					index += 2;
				}
				else if ((receivedTlv[index] & 0x80) != 0x80 &&
				         ((receivedTlv[index] & 0x1A) == 0x1A || (receivedTlv[index] & 0x1B) == 0x1B ||
				          (receivedTlv[index] & 0x1C) == 0x1C))
				{
					if (index >= receivedTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					index += 2;
					// validateBlock has no lookup map, so it picks the two-byte length from the
					// tag byte pattern alone.
					lanranixTag = 1;
				}
				else
				{
					index++;
				}

				// A length byte must follow the tag id.
				if (index >= receivedTlv.Length)
				{
					throw new InvalidParameterException("not enough data for the tag length");
				}

				int length;
				if (lanranixTag != 0)
				{
					length = (receivedTlv[index++] << 8) + receivedTlv[index++];
				}
				else if ((receivedTlv[index] & 0x80) == 0x80)
				{
					if ((receivedTlv[index] & 0x81) == 0x81)
					{
						index++;
						length = receivedTlv[index++];
					}
					else if ((receivedTlv[index] & 0x82) == 0x82)
					{
						index++;
						length = (receivedTlv[index++] << 8) + receivedTlv[index++];
					}
					else
					{
						throw new InvalidParameterException("invalid data length field for extended EMV tag");
					}
				}
				else
				{
					length = receivedTlv[index++] & 0x7F;
				}

				// Because the walk skips past the value before checking, a valid block ends
				// exactly at its last byte, and any overrun throws.
				index += length;
				if (index > receivedTlv.Length)
				{
					throw new InvalidParameterException("not enough data for the tag data");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TlvParser()
		{
		}

		[IKVM.Attributes.Signature(
			"([BLcom/dramemex/EcrPosDriver/Tag$TagId;Ljava/util/Map<Ljava/lang/String;Lcom/dramemex/EcrPosDriver" +
			"/Tag$TagId;>;)Lcom/dramemex/EcrPosDriver/Tag;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static Tag findFirstTag(byte[] responseTlv, Tag.TagId lookupTag, Map lookup)
		{
			if (lookupTag == null)
			{
				throw new InvalidParameterException("no lookup tag provided");
			}

			validateBlock(responseTlv);
			int index = 0;
			Tag.TagId tagId = null;
			int length = 0;
			while (index < responseTlv.Length)
			{
				if ((responseTlv[index] & 0x1F) == 0x1F)
				{
					if (index >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[index], responseTlv[index + 1]
					}, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}

					index += 2;
				}
				else if ((responseTlv[index] & 0x80) != 0x80 &&
				         ((responseTlv[index] & 0x1A) == 0x1A || (responseTlv[index] & 0x1B) == 0x1B ||
				          (responseTlv[index] & 0x1C) == 0x1C))
				{
					if (index >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[index], responseTlv[index + 1]
					}, true);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					index += 2;
				}
				else
				{
					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[index]
					}, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					index++;
				}

				if (tagId.isLanranixTag())
				{
					length = (responseTlv[index++] << 8) + responseTlv[index++];
				}
				else if ((responseTlv[index] & 0x80) == 0x80)
				{
					if ((responseTlv[index] & 0x81) == 0x81)
					{
						index++;
						length = responseTlv[index++];
					}
					else if ((responseTlv[index] & 0x82) == 0x82)
					{
						index++;
						length = (responseTlv[index++] << 8) + responseTlv[index++];
					}
					else
					{
						throw new InvalidParameterException("invalid data length field for extended EMV tag");
					}
				}
				else
				{
					length = responseTlv[index++] & 0x7F;
				}

				// The comparison uses the id after lookup substitution, so lookupTag must equal
				// the mapped TagId whenever the raw id's string is a key. On a match, the loop
				// breaks with index at the start of the value.
				if (tagId.equals(lookupTag))
				{
					break;
				}
				index += length;
			}

			// validateBlock ensures an unmatched walk ends exactly at the array length, so an
			// index at or past the end means no match. A match whose value is empty and ends the
			// block also lands here and returns null.
			if (tagId == null || index >= responseTlv.Length)
			{
				return null;
			}
			if (index + length > responseTlv.Length)
			{
				throw new InvalidParameterException("not enough data for the tag data");
			}

			// Only the value bytes are copied into the returned Tag.
			return new Tag(tagId, Arrays.copyOfRange(responseTlv, index, index + length));
		}
	}
}
