namespace com.dramemex.EcrPosDriver
{
	/// <summary>
	/// The tags of a TLV block sent by the terminal, parsed by TlvParser. Tags whose id is known
	/// after initialize() carry its description.
	/// </summary>
	public class TlvBlock : java.lang.Object
	{
		// Known tag ids by their hex string, as TlvParser looks them up.
		private static java.util.Map knownTags = new java.util.HashMap();

		private readonly java.util.List tags;

		/// <summary>
		/// Fills the lookup of known EMV tag ids once.
		/// </summary>
		public static void initialize()
		{
			lock (knownTags)
			{
				if (!knownTags.isEmpty())
				{
					return;
				}
				addKnownTag(new byte[] { 0x4F }, "Application Identifier (AID)");
				addKnownTag(new byte[] { 0x50 }, "Application Label");
				addKnownTag(new byte[] { 0x57 }, "Track 2 Equivalent Data");
				addKnownTag(new byte[] { 0x82 }, "Application Interchange Profile");
				addKnownTag(new byte[] { 0x84 }, "Dedicated File Name");
				addKnownTag(new byte[] { 0x95 }, "Terminal Verification Results");
				addKnownTag(new byte[] { 0x9A }, "Transaction Date");
				addKnownTag(new byte[] { 0x9C }, "Transaction Type");
				addKnownTag(new byte[] { 0x5F, 0x24 }, "Application Expiration Date");
				addKnownTag(new byte[] { 0x5F, 0x2A }, "Transaction Currency Code");
				addKnownTag(new byte[] { 0x5F, 0x34 }, "PAN Sequence Number");
				addKnownTag(new byte[] { 0x9F, 0x02 }, "Amount, Authorised");
				addKnownTag(new byte[] { 0x9F, 0x03 }, "Amount, Other");
				addKnownTag(new byte[] { 0x9F, 0x1A }, "Terminal Country Code");
				addKnownTag(new byte[] { 0x9F, 0x26 }, "Application Cryptogram");
				addKnownTag(new byte[] { 0x9F, 0x27 }, "Cryptogram Information Data");
				addKnownTag(new byte[] { 0x9F, 0x36 }, "Application Transaction Counter");
				addKnownTag(new byte[] { 0x9F, 0x37 }, "Unpredictable Number");
			}
		}

		private static void addKnownTag(byte[] id, string functionality)
		{
			Tag.TagId tagId = new Tag.TagId(id, functionality);
			knownTags.put(tagId.toString(), tagId);
		}

		/// <summary>
		/// Parses the block; a malformed one raises InvalidParameterException.
		/// </summary>
		public TlvBlock(byte[] data)
		{
			this.tags = TlvParser.findAllTags(data, knownTags);
		}

		public virtual int getTagCount()
		{
			return this.tags.size();
		}

		/// <summary>
		/// The tags in the order they came.
		/// </summary>
		public virtual java.util.List getTags()
		{
			return this.tags;
		}
	}
}
