/*
 * Whole-file text reads and writes (UTF-8).
 */
using System.IO;

namespace Sword
{
    public static class UtilFile
    {
        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>Replaces the file's content, making the file if needed.</summary>
        public static void WriteFile(string content, string path)
        {
            File.WriteAllText(path, content);
        }
    }
}
