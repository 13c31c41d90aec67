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
			validateBlock(responseTlv);
			ArrayList arrayList = new ArrayList();
			int num = 0;
			while (num < responseTlv.Length)
			{
				Tag.TagId tagId;
				if ((responseTlv[num] & 0x1F) == 0x1F)
				{
					if (num >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}
					tagId = new Tag.TagId(new byte[] { responseTlv[num], responseTlv[num + 1] }, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}

					num += 2;
				}
				else if ((responseTlv[num] & 0x80) != 0x80 &&
				         ((responseTlv[num] & 0x1A) == 0x1A || (responseTlv[num] & 0x1B) == 0x1B ||
				          (responseTlv[num] & 0x1C) == 0x1C))
				{
					if (num >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}
					tagId = new Tag.TagId(new byte[] { responseTlv[num], responseTlv[num + 1] }, true);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					num += 2;
				}
				else
				{
					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[num]
					}, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					num++;
				}

				int num2;
				if (tagId.isLanranixTag())
				{
					int num4 = responseTlv[num++] << 8;
					num2 = num4 + responseTlv[num++];
				}
				else if ((responseTlv[num] & 0x80) == 0x80)
				{
					if ((responseTlv[num] & 0x81) == 0x81)
					{
						num++;
						num2 = responseTlv[num++];
					}
					else if ((responseTlv[num] & 0x82) == 0x82)
					{
						num++;
						int num7 = responseTlv[num++] << 8;
						num2 = num7 + responseTlv[num++];
					}
					else
					{
						throw new InvalidParameterException("invalid data length field for extended EMV tag");
					}
				}
				else
				{
					num2 = responseTlv[num++] & 0x7F;
				}

				if (tagId == null || num + num2 > responseTlv.Length)
				{
					throw new InvalidParameterException("not enough data for the tag data");
				}

				ArrayList arrayList2 = arrayList;
				Tag obj2 = new Tag(tagId, Arrays.copyOfRange(responseTlv, num, num + num2));
				arrayList2.add(obj2);
				num += num2;
			}

			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void validateBlock(byte[] receivedTlv)
		{
			if (receivedTlv == null || receivedTlv.Length < 2)
			{
				throw new InvalidParameterException("no data provided");
			}

			int num = 0;
			while (num < receivedTlv.Length)
			{
				int sw = 0;
				if ((receivedTlv[num] & 0x1F) == 0x1F)
				{
					if (num >= receivedTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					num += 2;
				}
				else if ((receivedTlv[num] & 0x80) != 0x80 &&
				         ((receivedTlv[num] & 0x1A) == 0x1A || (receivedTlv[num] & 0x1B) == 0x1B ||
				          (receivedTlv[num] & 0x1C) == 0x1C))
				{
					if (num >= receivedTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					num += 2;
					sw = 1;
				}
				else
				{
					num++;
				}

				if (num >= receivedTlv.Length)
				{
					throw new InvalidParameterException("not enough data for the tag length");
				}

				int num2;
				if (sw != 0)
				{
					int num4 = receivedTlv[num++] << 8;
					num2 = num4 + receivedTlv[num++];
				}
				else if ((receivedTlv[num] & 0x80) == 0x80)
				{
					if ((receivedTlv[num] & 0x81) == 0x81)
					{
						num++;
						num2 = receivedTlv[num++];
					}
					else if ((receivedTlv[num] & 0x82) == 0x82)
					{
						num++;
						int num7 = receivedTlv[num++] << 8;
						num2 = num7 + receivedTlv[num++];
					}
					else
					{
						throw new InvalidParameterException("invalid data length field for extended EMV tag");
					}
				}
				else
				{
					num2 = receivedTlv[num++] & 0x7F;
				}

				num += num2;
				if (num > receivedTlv.Length)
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
			int num = 0;
			Tag.TagId tagId = null;
			int num2 = 0;
			while (num < responseTlv.Length)
			{
				if ((responseTlv[num] & 0x1F) == 0x1F)
				{
					if (num >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[num], responseTlv[num + 1]
					}, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}

					num += 2;
				}
				else if ((responseTlv[num] & 0x80) != 0x80 &&
				         ((responseTlv[num] & 0x1A) == 0x1A || (responseTlv[num] & 0x1B) == 0x1B ||
				          (responseTlv[num] & 0x1C) == 0x1C))
				{
					if (num >= responseTlv.Length - 1)
					{
						throw new InvalidParameterException("not enough data for the tag");
					}

					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[num], responseTlv[num + 1]
					}, true);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					num += 2;
				}
				else
				{
					tagId = new Tag.TagId(new byte[]
					{
						responseTlv[num]
					}, false);
					if (lookup.containsKey(tagId.toString()))
					{
						tagId = (Tag.TagId)lookup.get(tagId.toString());
					}
					num++;
				}

				if (tagId.isLanranixTag())
				{
					int num4 = responseTlv[num++] << 8;
					num2 = num4 + responseTlv[num++];
				}
				else if ((responseTlv[num] & 0x80) == 0x80)
				{
					if ((responseTlv[num] & 0x81) == 0x81)
					{
						num++;
						num2 = responseTlv[num++];
					}
					else if ((responseTlv[num] & 0x82) == 0x82)
					{
						num++;
						int num7 = responseTlv[num++] << 8;
						num2 = num7 + responseTlv[num++];
					}
					else
					{
						throw new InvalidParameterException("invalid data length field for extended EMV tag");
					}
				}
				else
				{
					num2 = responseTlv[num++] & 0x7F;
				}

				if (tagId.equals(lookupTag))
				{
					break;
				}
				num += num2;
			}

			if (tagId == null || num >= responseTlv.Length)
			{
				return null;
			}
			if (num + num2 > responseTlv.Length)
			{
				throw new InvalidParameterException("not enough data for the tag data");
			}

			return new Tag(tagId, Arrays.copyOfRange(responseTlv, num, num + num2));
		}
	}
}
