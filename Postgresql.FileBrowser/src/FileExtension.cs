/*
 * Computes the MD5 digest of a file's whole contents, read into memory at once, and returns it as
 * lowercase hex.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Postgresql.FileBrowser
{
    public static class FileExtension
    {
        public static string MD5( string FullPath )
        {
            StringBuilder sb = new StringBuilder();
            byte[] data = System.Security.Cryptography.MD5.Create().ComputeHash( File.ReadAllBytes( FullPath ) );
            for( int i = 0; i < data.Length; i++ )
            {
                // Two lowercase hex digits per byte give a 32-character string for the 16-byte
                // digest.
                sb.Append( data[ i ].ToString( "x2" ) );
            }
            return sb.ToString();
        }
    }
}
