/*
 * Checks the driver's wire framing and data parsing without any connection: EcrPosPacket wraps a
 * payload for the PACKET, CHAR and NONE connection types and parses frames back. It also checks
 * Util.asciiToHex and how TlvBlock reads tags and refuses bad data.
 */
using System;
using System.Linq;
using com.dramemex.EcrPosDriver;
using Xunit;

namespace EcrPosDriver.Tests
{
    public class FramingTests
    {
        private static readonly byte[] Payload = System.Text.Encoding.ASCII.GetBytes("|2841011|");

        [Fact]
        public void PacketFramingPutsABigEndianLengthBeforeThePayloadAndParsesItBack()
        {
            // A null originator string marks a packet built to be sent; 300 bytes of x make a
            // length that needs both header bytes.
            var frame = new EcrPosPacket((string)null, Enumerable.Repeat((byte)'x', 300).ToArray()).wrap(IConnection.ConnectionType.PACKET);

            // 300 is 0x012C, so the header is 0x01, 0x2C, and the frame is 300 + 2 = 302 bytes.
            Assert.Equal(new byte[] { 0x01, 0x2C }, frame.Take(2));
            Assert.Equal(302, frame.Length);
            // Two trailing bytes beyond the header's length are ignored, and a packet parsed from
            // a frame counts as coming from the POS.
            var parsed = new EcrPosPacket(IConnection.ConnectionType.PACKET, frame.Concat(new byte[] { 9, 9 }).ToArray());
            Assert.Equal(300, parsed.data.Length);
            Assert.Equal(EcrPosPacket.PACKET_ORIGIN_POS, parsed.originator);
        }

        [Fact]
        public void PacketFramingRefusesAFrameShorterThanItsHeaderSays()
        {
            // A header of 5 with only 2 bytes behind it throws RuntimeException, while a single
            // byte, too short for a header, throws IllegalArgumentException.
            Assert.Throws<java.lang.RuntimeException>(() => new EcrPosPacket(IConnection.ConnectionType.PACKET, new byte[] { 0, 5, 1, 2 }));
            Assert.Throws<java.lang.IllegalArgumentException>(() => new EcrPosPacket(IConnection.ConnectionType.PACKET, new byte[] { 0 }));
        }

        [Fact]
        public void CharFramingWrapsInMarkersWithTheLrcOfPayloadAndEndMarker()
        {
            var frame = new EcrPosPacket((string)null, Payload).wrap(IConnection.ConnectionType.CHAR);

            Assert.Equal(2, frame[0]);
            Assert.Equal(Payload, frame.Skip(1).Take(Payload.Length));
            Assert.Equal(3, frame[frame.Length - 2]);
            // The check byte is the XOR of the payload bytes and the end marker 3, which is why
            // the fold starts from 3.
            Assert.Equal(Payload.Aggregate((byte)3, (lrc, b) => (byte)(lrc ^ b)), frame[frame.Length - 1]);
            Assert.Equal(Payload, new EcrPosPacket(IConnection.ConnectionType.CHAR, frame).data);
        }

        [Fact]
        public void CharFramingSendsAOneBytePayloadBareAndNoneFramingNothing()
        {
            // A one-byte payload such as 6 is sent without markers or check byte, and NONE framing
            // returns null.
            Assert.Equal(new byte[] { 6 }, new EcrPosPacket((string)null, new byte[] { 6 }).wrap(IConnection.ConnectionType.CHAR));
            Assert.Null(new EcrPosPacket((string)null, Payload).wrap(IConnection.ConnectionType.NONE));
        }

        [Fact]
        public void AsciiToHexGivesTwoDigitsForEveryByte()
        {
            Assert.Equal("", Util.asciiToHex(""));
            Assert.Equal("024142", Util.asciiToHex("\u0002AB"));
        }

        [Fact]
        public void TlvBlockReadsOneAndTwoByteTagsWithShortLongAndVendorLengths()
        {
            // Sets up the tag table that gives 9F02 its functionality name.
            TlvBlock.initialize();
            var block = new TlvBlock(new byte[]
            {
                0x9F, 0x02, 0x06, 0, 0, 0, 0, 0x12, 0x34,       // two-byte EMV tag
                0x82, 0x81, 0x02, 0x19, 0x80,                   // one-byte tag, 0x81 length form
                0x1A, 0x01, 0x00, 0x03, (byte)'A', (byte)'B', (byte)'C', // vendor tag with a two-byte length
            });

            var tags = Enumerable.Range(0, block.getTagCount()).Select(i => (Tag)block.getTags().get(i)).ToList();
            Assert.Equal(new[] { "9F02", "82", "1A01" }, tags.Select(t => t.getId().toString()));
            Assert.Equal("Amount, Authorised", tags[0].getId().getFunctionality());
            Assert.Equal("000000001234", tags[0].getDataAsHexString(false));
            Assert.Equal("1980", tags[1].getDataAsHexString(false));
            Assert.True(tags[2].getId().isLanranixTag());
            Assert.Equal("ABC", tags[2].getDataAsAsciiString(false));
        }

        [Fact]
        public void TlvBlockRefusesTruncatedOrEmptyData()
        {
            Assert.Throws<java.security.InvalidParameterException>(() => new TlvBlock(new byte[] { 0x9F, 0x02, 0x06, 0, 0 }));
            Assert.Throws<java.security.InvalidParameterException>(() => new TlvBlock(new byte[] { 0x82 }));
            // 0x84 announces four length bytes but only one follows, so the block is refused like
            // the truncated value and the missing length above.
            Assert.Throws<java.security.InvalidParameterException>(() => new TlvBlock(new byte[] { 0x82, 0x84, 0 }));
        }
    }
}
