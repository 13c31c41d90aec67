/*
 * Receives events from the native terminal driver and turns them into the two properties that
 * NEcrPosDriver.MakeTransation polls. IsFinished ends its wait, and a non-null Error is thrown by
 * it. A finished transaction maps its authorization result to one of the shared NEcrPosException
 * instances, or to null when the result is not listed, which the caller treats as success.
 * Connection and terminal errors end the wait with the connection error, and notification messages
 * are only logged. Exceptions raised while reading an event are swallowed, except that a failing
 * finished event still ends the wait with the dispatch error.
 */
using com.dramemex.EcrPosDriver;
using System;

namespace EcrPosDriver.NET.Lib
{
    /// <summary>
    /// Libary event dispatcher
    /// </summary>
    internal class NEcrPosEventListener : IEcrPosEventListener
    {
        /// <summary>
        /// Is finished response
        /// </summary>
        public bool IsFinished { get; set; } = false;

        /// <summary>
        /// Error occured during receiving data
        /// </summary>
        public NEcrPosException Error { get; set; } = null;

        /// <summary>
        /// Parse AuthorizationResult into EcrPosDriverException object
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private NEcrPosException AuthorizationResultToNException(AuthorizationResult result)
        {

            // A chain of equality checks in which each listed result returns its matching shared
            // exception; any result not listed falls through to the null at the end.
            if (result == AuthorizationResult.UNABLE_TO_COMPLETE_TRANSACTION)
            {
                return NEcrPosException.UNABLE_TO_COMPLETE_TRANSACTION;
            }
            else if (result == AuthorizationResult.CHIP_ERROR)
            {
                return NEcrPosException.CHIP_ERROR;
            }
            else if (result == AuthorizationResult.CARD_NOT_RECOGNIZED_AS_FLEET_CARD)
            {
                return NEcrPosException.CARD_NOT_RECOGNIZED_AS_FLEET_CARD;
            }
            else if (result == AuthorizationResult.CARD_NOT_RECOGNIZED_AS_LOYALTY_CARD)
            {
                return NEcrPosException.CARD_NOT_RECOGNIZED_AS_LOYALTY_CARD;
            }
            else if (result == AuthorizationResult.UNABLE_TO_READ_LOYALTY_CARD)
            {
                return NEcrPosException.UNABLE_TO_READ_LOYALTY_CARD;
            }
            else if (result == AuthorizationResult.TERMINAL_BATCH_FULL)
            {
                return NEcrPosException.TERMINAL_BATCH_FULL;
            }
            else if (result == AuthorizationResult.MULTIMERCHANT_CONF_INCORRECT_OR_SELECTED_MERCHANT_PROFILE_UNSUPPORTED)
            {
                return NEcrPosException.MULTIMERCHANT_CONF_INCORRECT_OR_SELECTED_MERCHANT_PROFILE_UNSUPPORTED;
            }
            else if (result == AuthorizationResult.LAST_TRANSACTION_UNAVAILABLE)
            {
                return NEcrPosException.LAST_TRANSACTION_UNAVAILABLE;
            }
            else if (result == AuthorizationResult.CARD_EXPIRED)
            {
                return NEcrPosException.CARD_EXPIRED;
            }
            else if (result == AuthorizationResult.AMOUNT_OF_ORIGINAL_TRANSACTION_AND_REVERSAL_DO_NOT_MATCH)
            {
                return NEcrPosException.AMOUNT_OF_ORIGINAL_TRANSACTION_AND_REVERSAL_DO_NOT_MATCH;
            }
            else if (result == AuthorizationResult.ORIGINAL_TRANSACTION_SETTLED)
            {
                return NEcrPosException.ORIGINAL_TRANSACTION_SETTLED;
            }
            else if (result == AuthorizationResult.ORIGINAL_TRANSACTION_NOT_FOUND)
            {
                return NEcrPosException.ORIGINAL_TRANSACTION_NOT_FOUND;
            }
            else if (result == AuthorizationResult.REFUSAL)
            {
                return NEcrPosException.REFUSAL;
            }
            else if (result == AuthorizationResult.AVAILABLE_PREAUTHORIZATION_AMOUNT_TOO_SMALL)
            {
                return NEcrPosException.AVAILABLE_PREAUTHORIZATION_AMOUNT_TOO_SMALL;
            }
            else if (result == AuthorizationResult.ORIGINAL_TRANSACTION_NOT_APPROVED)
            {
                return NEcrPosException.ORIGINAL_TRANSACTION_NOT_APPROVED;
            }
            else if (result == AuthorizationResult.PREAUTHORIZATION_NOT_FOUND)
            {
                return NEcrPosException.PREAUTHORIZATION_NOT_FOUND;
            }

            // Null means no error, so MakeTransation returns normally once IsFinished is set.
            return null;
        }

        /// <summary>
        /// Receive event
        /// </summary>
        /// <param name="ecrPosEvent"></param>
        public void eventReceived(EcrPosEvent ecrPosEvent)
        {
            // Declared outside the try so the catch can tell whether the failure happened while
            // handling a finished transaction.
            EcrPosEventType eventTypeValue = null;

            try
            {
                eventTypeValue = ecrPosEvent.getEventType();

                Logger.WriteLine("[Event] Type: " + eventTypeValue);

                if (eventTypeValue == EcrPosEventType.EVENT_NOTIFICATION_MESSAGE)
                {
                    // If reading the transaction or the notification throws here, control goes to
                    // the catch, where a notification event changes neither property.
                    object auxiliaryData = ecrPosEvent.getTransaction().getAuxiliaryData();
                    NotificationType notificationTypeValue = ecrPosEvent.getNotificationMessage().getType();

                    Logger.WriteLine("[Event:EVENT_NOTIFICATION_MESSAGE] Type: " + ecrPosEvent.getNotificationMessage().getTextToDisplay());

                    if (notificationTypeValue == NotificationType.DISPLAY_MESSAGE)
                    {
                        Logger.WriteLine("[Event:EVENT_NOTIFICATION_MESSAGE:DISPLAY_MESSAGE] Message: " + ecrPosEvent.getNotificationMessage().getTextToDisplay());
                    }
                }

                //Transaction completed sysEvent
                if (eventTypeValue == EcrPosEventType.EVENT_TRANSACTION_FINISHED)
                {
                    AuthorizationResult authorizationResultValue = ecrPosEvent.getAuthorizationResponse().getAuthorizationResult();

                    Logger.WriteLine($"[Event:EVENT_TRANSACTION_FINISHED] Type: {authorizationResultValue}");

                    // Error is assigned before IsFinished because the polling thread reads Error
                    // right after it sees IsFinished; the reverse order could let it return before
                    // the error is in place.
                    Error = AuthorizationResultToNException(authorizationResultValue);
                    IsFinished = true;
                }
                else if (eventTypeValue == EcrPosEventType.EVENT_CONNECTION_ERROR ||
                    eventTypeValue == EcrPosEventType.EVENT_POS_ERROR)
                {

                    // A connection or terminal error ends the wait and is reported as the
                    // connection error, code 100. Error is set first, as above.
                    Error = NEcrPosException.ConnectToPosViaEthernetException;
                    IsFinished = true;
                }
            }
            catch (Exception)
            {
                // A failure on any other event is dropped, so the wait then ends only when the
                // native driver stops processing.
                if (eventTypeValue == EcrPosEventType.EVENT_TRANSACTION_FINISHED)
                {
                    // Reports code 101 when the finished event could not be read, which keeps the
                    // caller from mistaking the failure for success.
                    Error = NEcrPosException.DispatchTransactionException;
                    IsFinished = true;
                }
            }
        }
    }
}
