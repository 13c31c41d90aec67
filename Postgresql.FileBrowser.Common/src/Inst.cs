/*
 * Maps rows of the inst table, each linking a version name and a database name to a large object
 * whose oid is in Loid, which InstRepository downloads.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Postgresql.FileBrowser.Common
{
    [Table("inst", Schema = "public")]
    public class Inst
    {
        [Column("_id")]
        [Key]
        public int Id { get; set; }

        [Column("_addstamp")]
        public DateTime? AddStamp { get; set; }

        [Column("loid")]
        public uint Loid { get; set; }

        [Column("vname")]
        public string VersionName { get; set; }

        [Column("dbname")]
        public string DBName { get; set; }
    }
}
