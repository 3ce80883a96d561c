/*
 * Thin static wrappers over File and FileStream for whole-file reads and writes. WriteBinaryToFile
 * creates or truncates the file and writes the first length bytes of data. Errors from the file
 * system are left to the caller.
 */
using System.IO;

namespace NETUtil
{
    public static class AccessFile
    {
        public static void WriteBinaryToFile(string path, byte[] data, int length)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(data, 0, length);
            }
        }

        public static byte[] ReadBinaryFile(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static string ReadTextFile(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
