/*
 * Models a notification the driver raises, carrying its type, display text, target displays,
 * timeout and the driver that owns it. createNotification maps the type through SwitchMap to a
 * concrete subclass for each decision kind and for barcode scans, and falls back to a plain
 * NotificationMessage for any other type. Callers read the typed getDecision accessors, which
 * check the stored type before casting, and sendResponseInternal hands the message back to the
 * owning driver.
 */
namespace com.dramemex.EcrPosDriver
{
	public class NotificationMessage : java.lang.Object
	{
		private static java.util.logging.Logger logger;

		private NotificationType type;

		private string textToDisplay;

		private DisplayType displaysToUse;

		private int timeout;

		private EcrPosDriver ecrPosDriver;

		/// <summary>
		/// The constructor leaves this null, so getAuxiliaryData returns null unless a subclass or
		/// code in the same assembly assigns it.
		/// </summary>
		protected internal object auxiliaryData;

		/// <summary>
		/// Stores every argument as given, with no null or range checks; outside the assembly only
		/// subclasses can call it, so other callers go through createNotification.
		/// </summary>
		protected internal NotificationMessage(NotificationType type, string textToDisplay, DisplayType displaysToUse, int timeout, EcrPosDriver ecrPosDriver)
		{
			this.type = type;
			this.textToDisplay = textToDisplay;
			this.displaysToUse = displaysToUse;
			this.timeout = timeout;
			this.ecrPosDriver = ecrPosDriver;
		}

		public static NotificationMessage createNotification(NotificationType type, string textToDisplay, DisplayType displaysToUse, int timeout, EcrPosDriver ecrPosDriver)
		{
			// The ordinal indexes the SwitchMap table; a type with no entry there reads 0 and
			// takes the default branch, so it becomes a plain NotificationMessage that keeps its
			// own type.
			switch (SwitchMap.notificationTypeCases[type.ordinal()])
			{
			case 1:
				return new DecisionYesNo(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 2:
				return new DecisionAmount(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 3:
				return new DecisionCommercialCode(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 4:
				return new DecisionAuthorizationCode(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 5:
				return new DecisionChooseOption(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 6:
				return new DecisionChooseMerchantProfile(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 7:
				return new DecisionAnyKey(textToDisplay, displaysToUse, timeout, ecrPosDriver);
			case 8:
				// Only the text and driver are passed on, so the displaysToUse and timeout given
				// to this call are not handed to the barcode event.
				return new BarcodeScanEvent(textToDisplay, ecrPosDriver);
			default:
				return new NotificationMessage(type, textToDisplay, displaysToUse, timeout, ecrPosDriver);
			}
		}

		internal virtual object getAuxiliaryData()
		{
			return auxiliaryData;
		}

		public virtual NotificationType getType()
		{
			return type;
		}

		public virtual string getTextToDisplay()
		{
			return textToDisplay;
		}

		public virtual DisplayType getDisplaysToUse()
		{
			return displaysToUse;
		}

		public virtual int getTimeout()
		{
			return timeout;
		}

		internal virtual EcrPosDriver getEcrPosDriver()
		{
			return ecrPosDriver;
		}

		protected internal virtual void sendResponseInternal()
		{
			// Needs a non-null driver, which the constructor never checks; a null one throws
			// NullReferenceException here.
			ecrPosDriver.sendNotificationMessageResponse(this);
		}

		/// <summary>
		/// The cast holds only because createNotification builds a DecisionYesNo for DECISION_YES_NO. A subclass
		/// built with a different type would make it throw InvalidCastException.
		/// </summary>
		public virtual DecisionYesNo getDecisionYesNo()
		{
			if (type == NotificationType.DECISION_YES_NO)
			{
				return (DecisionYesNo)this;
			}
			// Any other type gives null, so callers can test the result instead of catching a cast
			// failure.
			return null;
		}

		public virtual DecisionAmount getDecisionAmount()
		{
			if (type == NotificationType.DECISION_AMOUNT)
			{
				return (DecisionAmount)this;
			}
			return null;
		}

		public virtual DecisionCommercialCode getDecisionCommertialCode()
		{
			if (type == NotificationType.DECISION_COMMERCIAL_CODE)
			{
				return (DecisionCommercialCode)this;
			}
			return null;
		}

		public virtual DecisionAuthorizationCode getDecisionAuthorizationCode()
		{
			if (type == NotificationType.DECISION_AUTHORIZATION_CODE)
			{
				return (DecisionAuthorizationCode)this;
			}
			return null;
		}

		public virtual DecisionChooseOption getDecisionChooseOption()
		{
			if (type == NotificationType.DECISION_CHOOSE_OPTION)
			{
				return (DecisionChooseOption)this;
			}
			return null;
		}

		public virtual DecisionChooseMerchantProfile getDecisionChooseMerhcantProfile()
		{
			if (type == NotificationType.DECISION_CHOOSE_MERCHANT_PROFILE)
			{
				return (DecisionChooseMerchantProfile)this;
			}
			return null;
		}

		public virtual DecisionAnyKey getDecisionAnyKey()
		{
			if (type == NotificationType.DECISION_ANY_KEY)
			{
				return (DecisionAnyKey)this;
			}
			return null;
		}

		/// <summary>
		/// Runs this class's static setup; subclasses call it from their own.
		/// </summary>
		internal static void initializeClass()
		{
		}

		static NotificationMessage()
		{
			// The static constructor runs before the first use of the class, so the logger exists
			// before any instance is built.
			logger = java.util.logging.Logger.getLogger(typeof(NotificationMessage).FullName);
		}

		internal static class SwitchMap
		{
			internal static int[] notificationTypeCases;

			static SwitchMap()
			{
				// Sizing the table by the number of enum constants keeps every ordinal in range;
				// constants not set below keep the default 0.
				notificationTypeCases = new int[NotificationType.values().Length];
				notificationTypeCases[NotificationType.DECISION_YES_NO.ordinal()] = 1;
				notificationTypeCases[NotificationType.DECISION_AMOUNT.ordinal()] = 2;
				notificationTypeCases[NotificationType.DECISION_COMMERCIAL_CODE.ordinal()] = 3;
				notificationTypeCases[NotificationType.DECISION_AUTHORIZATION_CODE.ordinal()] = 4;
				notificationTypeCases[NotificationType.DECISION_CHOOSE_OPTION.ordinal()] = 5;
				notificationTypeCases[NotificationType.DECISION_CHOOSE_MERCHANT_PROFILE.ordinal()] = 6;
				notificationTypeCases[NotificationType.DECISION_ANY_KEY.ordinal()] = 7;
				// BARCODE_SCAN maps to case 8, which builds a BarcodeScanEvent; none of the
				// getDecision accessors above returns it.
				notificationTypeCases[NotificationType.BARCODE_SCAN.ordinal()] = 8;
			}
		}
	}
}
