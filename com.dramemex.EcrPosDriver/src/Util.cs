/*
 * Stateless static helpers that convert between hex strings, raw bytes and ASCII text, compute an
 * XOR check byte, test whether every character of a string is a digit, a letter or either, and pad
 * strings to a fixed width with spaces. Only asciiToHex calls another helper: it encodes the text
 * to bytes and passes them to byteArrayToHexString.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.dramemex.EcrPosDriver
{
	internal class Util : java.lang.Object
	{
		[LineNumberTable(new byte[] {10, 133, 103, 137, 102, 63, 8, 198})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] hexStringToByteArray(string s)
		{
			if (s == null)
			{
				return null;
			}
			int length = java.lang.String.instancehelper_length(s);
			byte[] result = new byte[length / 2];
			int index = 0;
			while (true)
			{
				if (index >= length)
				{
					break;
				}
				result[index / 2] = (byte)((java.lang.Character.digit(java.lang.String.instancehelper_charAt(s, index), 16) << 4) + java.lang.Character.digit(java.lang.String.instancehelper_charAt(s, index + 1), 16));
				index += 2;
			}
			return result;
		}

		[LineNumberTable(new byte[] {159, 151, 99, 162, 98, 103, 39, 166})]
		internal static byte calculateLRC(byte[] input)
		{
			if (input == null)
			{
				return 0;
			}
			int lrc = 0;
			for (int i = 0; i < input.Length; i++)
			{
				lrc ^= input[i];
			}
			return (byte)lrc;
		}

		[LineNumberTable(new byte[] {51, 140, 135, 107, 104, 108, 250, 61, 230, 70})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.lang.Boolean isNumeric(string s)
		{
			if (s == null)
			{
				return java.lang.Boolean.valueOf(false);
			}
			java.lang.Boolean result = java.lang.Boolean.valueOf(true);
			for (int i = 0; i < java.lang.String.instancehelper_length(s); i++)
			{
				int c = java.lang.String.instancehelper_charAt(s, i);
				java.lang.Boolean matches = java.lang.Boolean.valueOf(java.lang.Character.isDigit((char)c));
				result = java.lang.Boolean.valueOf(result.booleanValue() && matches.booleanValue());
			}
			return result;
		}

		[LineNumberTable(new byte[] {37, 140, 135, 107, 104, 108, 250, 61, 230, 70})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.lang.Boolean isAlpha(string s)
		{
			if (s == null)
			{
				return java.lang.Boolean.valueOf(false);
			}
			java.lang.Boolean result = java.lang.Boolean.valueOf(true);
			for (int i = 0; i < java.lang.String.instancehelper_length(s); i++)
			{
				int c = java.lang.String.instancehelper_charAt(s, i);
				java.lang.Boolean matches = java.lang.Boolean.valueOf(java.lang.Character.isLetter((char)c));
				result = java.lang.Boolean.valueOf(result.booleanValue() && matches.booleanValue());
			}
			return result;
		}

		[LineNumberTable(new byte[] {23, 140, 135, 107, 104, 108, 250, 61, 230, 70})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.lang.Boolean isAlphanumeric(string s)
		{
			if (s == null)
			{
				return java.lang.Boolean.valueOf(false);
			}
			java.lang.Boolean result = java.lang.Boolean.valueOf(true);
			for (int i = 0; i < java.lang.String.instancehelper_length(s); i++)
			{
				int c = java.lang.String.instancehelper_charAt(s, i);
				java.lang.Boolean matches = java.lang.Boolean.valueOf(java.lang.Character.isLetterOrDigit((char)c));
				result = java.lang.Boolean.valueOf(result.booleanValue() && matches.booleanValue());
			}
			return result;
		}

		[LineNumberTable((ushort)6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Util()
		{
		}

		[LineNumberTable(new byte[] {159, 163, 99, 162, 115, 162, 134, 107, 107, 16, 230, 69})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string hexToAscii(string s)
		{
			if (s == null)
			{
				return null;
			}
			int length = java.lang.String.instancehelper_length(s);
			if (length % 2 != 0)
			{
				return null;
			}
			java.lang.StringBuilder builder = new java.lang.StringBuilder();
			for (int i = 0; i < java.lang.String.instancehelper_length(s); i += 2)
			{
				string pair = java.lang.String.instancehelper_substring(s, i, i + 2);
				int c = java.lang.Integer.parseInt(pair, 16);
				builder.append((char)c);
			}
			return builder.toString();
		}

		[LineNumberTable(new byte[] {159, 182, 99, 162})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string asciiToHex(string text)
		{
			if (text == null)
			{
				return null;
			}
			// US_ASCII encoding turns each character into one byte before hex formatting, so "AB"
			// gives "4142".
			return byteArrayToHexString(java.lang.String.instancehelper_getBytes(text, java.nio.charset.StandardCharsets.US_ASCII));
		}

		[LineNumberTable(new byte[] {159, 190, 133, 134, 112, 63, 2, 198})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string byteArrayToHexString(byte[] bytes)
		{
			if (bytes == null)
			{
				return null;
			}
			// Appends two uppercase hex digits per byte in array order, so {0x0A, 0xFF} gives
			// "0AFF". An empty array gives an empty string.
			java.lang.StringBuilder builder = new java.lang.StringBuilder();
			int length = bytes.Length;
			int index = 0;
			while (true)
			{
				if (index >= length)
				{
					break;
				}
				builder.append(java.lang.String.format("%02X", new object[1] { java.lang.Byte.valueOf(bytes[index]) }));
				index++;
			}
			return builder.toString();
		}

		[LineNumberTable((ushort)115)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string padRight(string text, int size)
		{
			// Builds a format such as "%1$-5s", which left-aligns the text in a space-filled field
			// at least size characters wide, so padRight("AB", 5) gives "AB   ". Longer text is
			// not cut.
			return java.lang.String.format(new java.lang.StringBuilder().append("%1$-").append(size).append("s").toString(), new object[1] { text });
		}

		[LineNumberTable((ushort)119)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string padLeft(string text, int size)
		{
			// The same format without the minus flag right-aligns the text instead, so
			// padLeft("AB", 5) gives "   AB".
			return java.lang.String.format(new java.lang.StringBuilder().append("%1$").append(size).append("s").toString(), new object[1] { text });
		}
	}
}
