/*
 * Describes a file to upload, deriving its code and name from filePath.
 */
using System.IO;

namespace IntegrationLib.Mivoria.Concrete
{
    public class UploadFile
    {
        public string filePath { get; set; }
        public string Code
        {
            get
            {
                // Takes the immediate parent folder's name, so a/in/ABC/x.xml gives ABC.
                return Path.GetFileName(Path.GetDirectoryName(filePath));
            }
        }
        public string fileName
        {
            get
            {                
                return Path.GetFileName(filePath);
            }
        }
        public int Logicalref { get; set; }
    }
}
