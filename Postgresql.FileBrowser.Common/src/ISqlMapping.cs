/*
 * Declares the generic mapper's operations. Each takes inTransaction, which SqlMapping also uses
 * to decide whether to close the connection afterwards.
 */
namespace Postgresql.FileBrowser.Common
{
    using System.Collections.Generic;

    interface ISqlMapping
    {
        List<T> SelectAll<T>(bool inTransaction = true);

        T Select<T>(int id, bool inTransaction = true);

        void Delete<T>(int id, bool inTransaction = true);
 
        T Insert<T>(T value, bool inTransaction = true);

        object Call(IStoredProcedure procedure, bool inTransaction = true);

    }
}
