/*
 * Declares read access to entities of type T, either all at once or by key.
 */
namespace Postgresql.FileBrowser.Common
{
    using System.Collections.Generic;

    interface IRepository<T>
    {
        List<T> GetAll();

        T Get(int id);
    }
}
