/*
 * Immutable record of one barcode scan: the scanned text plus the request and response packets
 * handed to TrackedOperation. The history members only forward to the base class, so getHistory,
 * historyAdd and addToHistory all act on the same base history.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.dramemex.EcrPosDriver
{
	public class BarcodeScan : TrackedOperation
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string barcode;

		[LineNumberTable(new byte[]
		{
			159, 153, 106, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BarcodeScan(string barcode, EcrPosPacket request, EcrPosPacket response)
			: base(request, response)
		{
			this.barcode = barcode;
		}

		/// <summary>
		/// Returns the text exactly as passed to the constructor. It can be null, because the
		/// constructor does not check it.
		/// </summary>
		public virtual string getBarcode()
		{
			return barcode;
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable((ushort)6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List getHistory()
		{
			return base.getHistory();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>0|historyAdd", "(Lcom.dramemex.EcrPosDriver.EcrPosPacket;)V")]
		protected internal void historyAdd(EcrPosPacket p)
		{
			base.historyAdd(p);
		}

		[HideFromJava]
		protected internal void addToHistory(EcrPosPacket packet)
		{
			base.historyAdd(packet);
		}
	}
}
