/*
 * Computes MD5 digests of files, strings, byte arrays and streams, and checks them against
 * expected hash strings. There are two output formats. GetFileMD5 gives uppercase byte pairs
 * joined by hyphens, while the Get overloads give 32 lowercase hex characters with no separators.
 * Each Verify recomputes the hash with the matching Get overload and compares while ignoring case,
 * so an uppercase expected hash also matches.
 */
using System;
using UnityEngine;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public static class MD5Hash
{
    /// <summary>
    /// 获取文件MD5值
    /// </summary>
    public static string GetFileMD5(string filePath)
    {
        // A missing file is logged and returns an empty string instead of throwing.
        if (!File.Exists(filePath))
        {
            Debug.LogError("File[" + filePath + "] not exists when check md5!");
            return string.Empty;
        }

        var md5 = new MD5CryptoServiceProvider();
        var retVal = string.Empty;
        // FileShare.Read lets other readers keep the file open while it is being hashed.
        using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            byte[] md = md5.ComputeHash(file);
            // Produces the hyphen-separated uppercase form, which is 47 characters for the 16-byte
            // digest: 32 hex digits plus 15 hyphens.
            retVal = BitConverter.ToString(md);
            file.Close();
        }
        return retVal;
    }

    public static string Get(string input)
    {
        // Encoding.Default is the platform's default encoding, so the same non-ASCII text can give
        // different bytes, and so a different hash, on different platforms.
        return Get(Encoding.Default.GetBytes(input));
    }

    public static string Get(byte[] input)
    {
        var md5Hash = MD5.Create();
        byte[] data = md5Hash.ComputeHash(input);

        var sb = new StringBuilder();
        foreach (byte b in data)
        {
            // "x2" writes each byte as two lowercase hex digits, so the 16-byte digest becomes 32
            // characters.
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Hashes from the stream's current position to its end; this method does not close the stream.
    /// </summary>
    public static string Get(Stream stream)
    {
        var md5Hash = MD5.Create();
        byte[] data = md5Hash.ComputeHash(stream);

        var sb = new StringBuilder();
        foreach (byte b in data)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    public static bool Verify(string input, string hash)
    {
        string hashOfInput = Get(input);
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        return 0 == comparer.Compare(hashOfInput, hash);
    }

    public static bool Verify(byte[] input, string hash)
    {
        string hashOfInput = Get(input);
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        return 0 == comparer.Compare(hashOfInput, hash);
    }

    public static bool Verify(Stream input, string hash)
    {
        string hashOfInput = Get(input);
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        return 0 == comparer.Compare(hashOfInput, hash);
    }

}
