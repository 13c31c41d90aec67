/*
 * An exception that carries an integer ErrorCode next to its message, so the C-style entry points
 * can return the code and later look the message up by it. The static fields are shared instances,
 * one per failure, and the same object is thrown each time that failure occurs. Codes 100 to 102
 * cover connection, dispatch and missing-transaction failures, and 103 to 118 correspond to
 * authorization results.
 */
using com.dramemex.EcrPosDriver;
using System;

namespace EcrPosDriver.NET.Lib
{
    public class NEcrPosException : Exception
    {
        public NEcrPosException(string message, int code) : base(message)
        {
            ErrorCode = code;
        }

        /// <summary>
        /// Settable, and the static instances are shared, so a change made on one of them shows in
        /// every later throw of that failure.
        /// </summary>
        public int ErrorCode { get; set; }


        /// <summary>
        /// Code 100 is used both when connecting fails and when the listener reports a connection
        /// or terminal error.
        /// </summary>
        public static NEcrPosException ConnectToPosViaEthernetException = new NEcrPosException(
            "Nie można uzyskać połączenia z terminalem [ConnectToPosViaEthernetException].", code: 100);

        public static NEcrPosException DispatchTransactionException = new NEcrPosException(
            "Wystąpił błąd podczas wykonywania tranakcji [DispatchTransactionException].", code: 101);

        public static NEcrPosException TransactionNotExist = new NEcrPosException(
            "Obiekt klasy NEcrPosDriver nie znalazł aktywnej transakcji do wykonania [TransactionNotExist].", code: 102);

        public static NEcrPosException REFUSAL = new NEcrPosException(
            "Transakcja została anulowana [REFUSAL].", code: 103);

        public static NEcrPosException ORIGINAL_TRANSACTION_NOT_FOUND = new NEcrPosException(
            "Nie znaleziono oryginalnej transakcji [ORIGINAL_TRANSACTION_NOT_FOUND].", code: 104);

        public static NEcrPosException ORIGINAL_TRANSACTION_NOT_APPROVED = new NEcrPosException(
            "Transakcja nie została zatwierdzona [ORIGINAL_TRANSACTION_NOT_APPROVED].", code: 105);

        public static NEcrPosException AMOUNT_OF_ORIGINAL_TRANSACTION_AND_REVERSAL_DO_NOT_MATCH = new NEcrPosException(
            "Brak zgodności transakcji oryginalnej z odwróconą [AMOUNT_OF_ORIGINAL_TRANSACTION_AND_REVERSAL_DO_NOT_MATCH].", code: 106);

        public static NEcrPosException UNABLE_TO_COMPLETE_TRANSACTION = new NEcrPosException(
            "Przerwanie transakcji podczas finalizacji [UNABLE_TO_COMPLETE_TRANSACTION].", code: 107);

        /// <summary>
        /// Declared out of numeric order; the codes here run from 100 to 118 with each used once,
        /// and none equals the 400 that CNcrPosDriver uses for other exceptions.
        /// </summary>
        public static NEcrPosException MULTIMERCHANT_CONF_INCORRECT_OR_SELECTED_MERCHANT_PROFILE_UNSUPPORTED = new NEcrPosException(
            "Nieprawidłowa konfiguracja lub profil sprzedaży nie został zatwierdzony [MULTIMERCHANT_CONF_INCORRECT_OR_SELECTED_MERCHANT_PROFILE_UNSUPPORTED].", code: 118);

        public static NEcrPosException TERMINAL_BATCH_FULL = new NEcrPosException(
            "Terminal jest przepełniony [TERMINAL_BATCH_FULL].", code: 108);

        public static NEcrPosException UNABLE_TO_READ_LOYALTY_CARD = new NEcrPosException(
            "Nie można odczytać danych z karty lojalnościowej [UNABLE_TO_READ_LOYALTY_CARD].", code: 109);

        public static NEcrPosException CARD_NOT_RECOGNIZED_AS_LOYALTY_CARD = new NEcrPosException(
            "Karta nie została rozpoznania jako lojalnościowa [CARD_NOT_RECOGNIZED_AS_LOYALTY_CARD]", code: 110);

        public static NEcrPosException CARD_NOT_RECOGNIZED_AS_FLEET_CARD = new NEcrPosException(
            "Karta nie została rozpoznania jako flotowa [CARD_NOT_RECOGNIZED_AS_FLEET_CARD].", code: 111);

        public static NEcrPosException CHIP_ERROR = new NEcrPosException(
            "Błąd podczas próby odczytu karty [CHIP_ERROR].", code: 112);

        public static NEcrPosException CARD_EXPIRED = new NEcrPosException(
            "Skończyła się ważność karty [CARD_EXPIRED].", code: 113);

        /// <summary>
        /// The message here is only the bracketed name, as for codes 115 and 117.
        /// </summary>
        public static NEcrPosException PREAUTHORIZATION_NOT_FOUND = new NEcrPosException(
            "[PREAUTHORIZATION_NOT_FOUND].", code: 114);

        public static NEcrPosException AVAILABLE_PREAUTHORIZATION_AMOUNT_TOO_SMALL = new NEcrPosException(
            "[AVAILABLE_PREAUTHORIZATION_AMOUNT_TOO_SMALL].", code: 115);

        public static NEcrPosException LAST_TRANSACTION_UNAVAILABLE = new NEcrPosException(
            "Ostatnia transakcja nie jest dostępna [LAST_TRANSACTION_UNAVAILABLE].", code: 116);

        public static NEcrPosException ORIGINAL_TRANSACTION_SETTLED = new NEcrPosException(
            "[ORIGINAL_TRANSACTION_SETTLED].", code: 117);
    }
}
