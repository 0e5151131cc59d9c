/*
 * Text files kept in the app's persistent data folder.
 */
using System.IO;
using UnityEngine;

namespace SolbeTro
{
    public static class FileTool
    {
        public static string ReadFile(string fileName)
        {
            // Names are relative to the persistent data folder, e.g. "save.txt" is a file directly
            // inside it.
            return Sword.UtilFile.ReadFile(Path.Combine(Application.persistentDataPath, fileName));
        }

        public static void createORwriteFile(string fileName, string content)
        {
            // The folder is created first so the write cannot fail on a missing directory; if it
            // already exists, nothing happens.
            Directory.CreateDirectory(Application.persistentDataPath);
            Sword.UtilFile.WriteFile(content, Path.Combine(Application.persistentDataPath, fileName));
        }
    }
}
