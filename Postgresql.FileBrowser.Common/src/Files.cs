/*
 * Maps rows of the files table to properties through column attributes. Columns typed "Function"
 * are SQL expressions, such as file_path(_id), that SqlMapping places verbatim in the select list
 * and aliases to the property name, so the database computes Path, Md5 and Size on each read. Loid
 * holds the large-object oid of the content, and DirId is the Id of the parent directory, 0 for
 * top-level entries.
 */
namespace Postgresql.FileBrowser.Common
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("files", Schema = "public")]
    public class Files
    {
        [Column("_id")]
        [Key]
        public int Id { get; set; }

        [Column("_guid")]
        public string Guid { get; set; }

        [Column("_origguid")]
        public string OrigGuid { get; set; }

        [Column("_addstamp")]
        public DateTime? AddStamp { get; set; }

        [Column("_modstamp")]
        public DateTime? ModStamp { get; set; }

        [Column("loid")]
        public uint Loid { get; set; }

        [Column("age")]
        public DateTime? Age { get; set; }

        [Column("dirid")]
        public int DirId { get; set; }

        [Column("isdir")]
        public bool IsDir { get; set; }

        [Column("file_path(_id)", TypeName = "Function")]
        public string Path { get; set; }

        [Column("file_md5(loid)", TypeName = "Function")]
        public string Md5 { get; set; }

        [Column("file_size(_id, true)", TypeName = "Function")]
        public long Size { get; set; }

        [Column("fname")]
        public string Name { get; set; }
    }
}
