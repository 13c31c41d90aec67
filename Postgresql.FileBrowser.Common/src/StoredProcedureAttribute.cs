/*
 * Names the database function that SqlMapping.Call invokes for a stored-procedure class.
 */
namespace Postgresql.FileBrowser.Common
{
    using System;

    class StoredProcedureAttribute : Attribute
    {
        public StoredProcedureAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }
    }
}
