/*
 * File stream over a newly created temporary file that deletes the file when closed. Create builds
 * a fresh name in the temp directory on each attempt until no file exists, then the constructor
 * opens it.
 */
namespace WELTAREL.XpsDocument
{
    using System;
    using System.IO;
    using XpsInternal;

    public class TempFileStream : FileStream
    {
        private string filePath;

        private TempFileStream(string path) : base(path, FileMode.CreateNew, FileAccess.ReadWrite)
        {
            this.filePath = path;
        }

        public override void Close()
        {
            base.Close();
            // The delete runs after the base close so the file handle is already released.
            File.Delete(this.filePath);
        }

        public static TempFileStream Create()
        {
            string path;
            // The loop only retries names that already exist; CreateNew in the constructor still
            // throws if a file appears before it opens.
            do
            {
                path = string.Format(StringTable.DecodedText14(), Path.GetTempPath(), Guid.NewGuid());
            }
            while (File.Exists(path));
            return new TempFileStream(path);
        }
    }
}
