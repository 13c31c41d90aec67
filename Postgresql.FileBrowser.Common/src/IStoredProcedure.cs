/*
 * A database function call whose Params are passed, in order, as quoted text arguments.
 */
namespace Postgresql.FileBrowser.Common
{
    public interface IStoredProcedure
    {
        string[] Params { get; }
    }
}
