/*
 * Tracked operation that holds a report type and its text contents alongside the two packets
 * passed to the TrackedOperation base. Both fields are set once in the constructor and are only
 * read afterwards.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.dramemex.EcrPosDriver
{
	public class PromptReport : TrackedOperation
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ReportType reportType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string reportContents;

		/// <summary>
		/// The packets reach the base constructor before the type and contents are stored. Being
		/// internal, only code in this assembly can create a report.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 154, 107, 103, 103 })]
		internal PromptReport(ReportType type, string contents, EcrPosPacket firstPacket, EcrPosPacket secondPacket)
			: base(firstPacket, secondPacket)
		{
			reportType = type;
			reportContents = contents;
		}

		public virtual ReportType getReportType()
		{
			return reportType;
		}

		public virtual string getReportContents()
		{
			return reportContents;
		}

		/// <summary>
		/// Only forwards to the base class history list and adds no behaviour.
		/// </summary>
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public override List getHistory()
		{
			return base.getHistory();
		}

		[NameSig("<accessstub>0|historyAdd", "(Lcom.dramemex.EcrPosDriver.EcrPosPacket;)V")]
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		protected internal void historyAdd(EcrPosPacket packet)
		{
			base.historyAdd(packet);
		}

		/// <summary>
		/// Reaches the same base historyAdd under a name hidden from Java, giving .NET callers a
		/// direct route to it.
		/// </summary>
		[HideFromJava]
		protected internal void historyAddInternal(EcrPosPacket packet)
		{
			base.historyAdd(packet);
		}
	}
}
