/*
 * Supplies the database settings from which Program builds the connection string.
 */
namespace SQLNotify.App
{
    public interface IConfig
    {
        ValdazaConnection DatabaseConnection { get; }
    }
}
