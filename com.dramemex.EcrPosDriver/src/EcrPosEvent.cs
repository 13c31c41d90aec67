/*
 * Holds one driver event: its type, the driver that raised it, the transaction involved, and
 * either an error text or a notification message with an authorization response. Two constructors
 * fill the fields, and each sets the other form's fields to null. Both stamp the event with its
 * creation time, and the getters return the stored references.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.dramemex.EcrPosDriver
{
	[Implements(new string[] { })]
	public class EcrPosEvent : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private EcrPosEventType eventType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private EcrPosDriver ecrPosDriver;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private Transaction transaction;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private NotificationMessage message;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private AuthorizationResponse authorizationResponse;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.util.Date timestamp;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
        private string errorMsg;

        // Error form: message and authorization response are forced to null, so a caller can tell
        // the forms apart by which getter returns non-null, provided errorMsg itself is not null.
        [LineNumberTable(new byte[] { 159, 160, 104, 103, 103, 103, 103, 103, 104, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal EcrPosEvent(EcrPosEventType eventType, EcrPosDriver ecrPosDriver, Transaction transaction, string errorMsg)
		{
			this.eventType = eventType;
			this.ecrPosDriver = ecrPosDriver;
			this.transaction = transaction;
			this.message = null;
			this.authorizationResponse = null;
			this.errorMsg = errorMsg;
			this.timestamp = new java.util.Date();
		}

        // Notification form: errorMsg is forced to null. Nothing here checks notifMessage or
        // authorizationResponse, so either may arrive as null.
        [LineNumberTable(new byte[] { 159, 170, 104, 103, 103, 103, 104, 104, 103, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal EcrPosEvent(EcrPosEventType eventType, EcrPosDriver ecrPosDriver, Transaction transaction, NotificationMessage notifMessage, AuthorizationResponse authorizationResponse)
		{
			this.eventType = eventType;
			this.ecrPosDriver = ecrPosDriver;
			this.transaction = transaction;
			this.message = notifMessage;
			this.authorizationResponse = authorizationResponse;
			this.errorMsg = null;
			this.timestamp = new java.util.Date();
		}

		public virtual EcrPosEventType getEventType()
		{
			return this.eventType;
		}

		public virtual EcrPosDriver getEcrPosDriver()
		{
			return this.ecrPosDriver;
		}

		public virtual Transaction getTransaction()
		{
			return this.transaction;
		}

		public virtual NotificationMessage getNotificationMessage()
		{
			return this.message;
		}

		public virtual AuthorizationResponse getAuthorizationResponse()
		{
			return this.authorizationResponse;
		}

		public virtual string getErrorMessage()
		{
			return this.errorMsg;
		}

		// Returns the Date object created in the constructor itself, not a copy.
		public virtual java.util.Date getTimestamp()
		{
			return this.timestamp;
		}
	}
}
