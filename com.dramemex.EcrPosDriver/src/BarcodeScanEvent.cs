/*
 * Notification raised for a barcode scan. It stores the scanned text and reports itself to the
 * base as type BARCODE_SCAN. Unlike a reply-capable notification, it accepts no response:
 * sendResponse always throws.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.dramemex.EcrPosDriver
{
	public class BarcodeScanEvent : NotificationMessage
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string barcode;

		/// <summary>
		/// This method has no body. Calling it makes the runtime run this type's static constructor
		/// first.
		/// </summary>
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initializeClass()
		{
		}

		/// <summary>
		/// Passes no text, DisplayType.DISPLAY_NONE and zero to the base, because this event has nothing to
		/// show.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 150, 117, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BarcodeScanEvent(string barcode, EcrPosDriver posDriver)
			: base(NotificationType.BARCODE_SCAN, null, DisplayType.DISPLAY_NONE, 0, posDriver)
		{
			this.barcode = barcode;
		}

		public virtual string getBarcode()
		{
			return barcode;
		}

		/// <summary>
		/// Any caller that answers notifications generically has to expect this exception for
		/// barcode events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)27)]
		[Throws(new string[] { "com.dramemex.EcrPosDriver.ResponseInvalidException" })]
		public virtual void sendResponse()
		{
			throw new ResponseInvalidException("Barcode scan does not support responses to the POS");
		}

		/// <summary>
		/// Runs once, when this type is first used, and calls NotificationMessage.initializeClass
		/// before anything else in this type.
		/// </summary>
		[HideFromJava]
		static BarcodeScanEvent()
		{
			NotificationMessage.initializeClass();
		}
	}
}
