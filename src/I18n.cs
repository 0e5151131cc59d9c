/*
 * Keeps one string-to-string table per language and returns translations for the current lang,
 * falling back to the source text. Tables come from packs of length-prefixed UTF-8 key/value pairs
 * decoded with Sword.Bytes. Packs are built either by parsing a gettext .po catalogue or by
 * scanning C# sources for _("...") calls, then written with DictionaryToByte. ByteToDic reads that
 * same layout back.
 */
using Sword;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;


public class I18n : Singleton<I18n>
{
	/// <summary>
	/// Language consulted by GetText; it defaults to zh.
	/// </summary>
	public ELang lang = ELang.zh;

	private Dictionary<ELang, Dictionary<string, string>> m_mapLang = new Dictionary<ELang, Dictionary<string, string>>();

	private static string Root = "Lang/";


	/// <summary>
	///  获取本地化的文字
	/// </summary>
	/// <returns></returns>
	public string GetText(string str)
	{
		// With no packs loaded, every string passes through unchanged. Once any pack is loaded,
		// lang must have an entry, or the indexer throws KeyNotFoundException.
		if (m_mapLang.Count > 0)
		{
			var dic = m_mapLang[lang];
			if (dic.ContainsKey(str))
			{
				var ItemStr = dic[str];
                // Empty translations, such as the blanks CodeToDic produces, fall back to the key
                // so the source text still shows.
                if (string.IsNullOrEmpty(ItemStr)) return str;
                return ItemStr;
			}
		}
		return str;
    }

    /// <summary>
    /// Short form for use in code. CodeToDic finds these calls by matching the literal text
    /// _("..."), so only string literals written directly inside the call are collected.
    /// </summary>
    public static string _(string str) {
        return Singleton<I18n>.Instance.GetText(str);
    }


	/// <summary>
	///  加载语言包数据
	/// </summary>
	/// <param name="Lang"></param>
	/// <param name="bytes"></param>
	public void Load(ELang Lang, byte[] bytes)
	{
		var Dic = ByteToDic(bytes);
		// Indexer assignment replaces any earlier table under the same key instead of merging with
		// it.
		m_mapLang[Lang] = Dic;
	}


	/// <summary>
	/// 获取 Lang 的 name
	/// </summary>
	/// <param name="lang"></param>
	/// <returns></returns>
	public string GetName(ELang lang)
	{
		// ELang.zh gives Lang/zh.bytes.
		return Root + lang.ToString().ToLower() + ".bytes";
	}

	public Dictionary<string, string> PoToDictionary(string fileName)
	{
		Dictionary<string, string> dic =  new Dictionary<string, string>();
		var File = new FileInfo(fileName);
		using (var reader = File.OpenText())
		{
			String keystr = string.Empty;
			String valuestr = string.Empty;

			while (reader.Peek() != -1)
			{
				// Only single-line msgid and msgstr entries are read. The prefix and every double
				// quote are removed, so escaped quotes are lost and continuation lines are
				// ignored.
				var str = reader.ReadLine().Trim();
				if (str.StartsWith("msgid "))
				{
					keystr = str.Replace("msgid \"", string.Empty).Replace("\"", string.Empty).Trim();
				}
				else if (str.StartsWith("msgstr "))
				{
					valuestr = str.Replace("msgstr \"", string.Empty).Replace("\"", string.Empty).Trim();
					// An empty msgid, such as the catalogue header, leaves keystr empty, so its
					// msgstr is dropped. A msgstr with no msgid before it is skipped the same way,
					// and later duplicate keys overwrite earlier ones.
					if (!string.IsNullOrEmpty(keystr))
					{
						dic[keystr] = valuestr;
						keystr = string.Empty;
						valuestr = string.Empty;
					}
				}
			}
		}
		return dic;
	}

	public void DictionaryToByte(Dictionary<string, string> dic, string outFile)
	{
        if (!File.Exists(outFile))
        {
            var FS = File.Create(outFile);
            FS.Flush();
            FS.Close();
        }
        UtilFile.WriteFile(string.Empty,outFile);

		var b = new Sword.Bytes();
		using (FileStream fsWrite = new FileStream(outFile,FileMode.OpenOrCreate))
		{
			  
			
			// All pairs are buffered in memory and then written with a single Write. Each pair is
			// stored key first, then value, which is the order ByteToDic reads them back.
			foreach (var item in dic)
			{
				b.WriteToString(item.Key);
				b.WriteToString(item.Value);

            }
            var q = b.ToByte();
            fsWrite.Write(q, 0, q.Length);
            fsWrite.Flush();
            fsWrite.Close();
		}
	}

	public Dictionary<String, String> ByteToDic(string fileName)
	{


		FileStream fs = new FileStream(fileName, FileMode.Open);
		long Count = fs.Length;
		byte[] bytes = new byte[Count];

		fs.Read(bytes, 0, (int)Count);
		fs.Close();
		return ByteToDic(bytes);
	}

	public Dictionary<String, String> ByteToDic(byte[] bytes) {
		var dic = new Dictionary<String, String>();
		Sword.Bytes b = new Sword.Bytes(bytes);
		// Reads key/value pairs until the cursor reaches the end. A trailing key with no value
		// makes the second ReadStr throw, and a repeated key keeps its last value.
		while (!b.IsEnd()) {
			var key = b.ReadStr();
			var Value = b.ReadStr();
            dic[key] = Value;
		}
		return dic;
	}

	public Dictionary<String, String> CodeToDic(string dir) {
		var dic= new Dictionary<string, string>();

		var ret = Directory.GetFiles(dir,"*.cs",SearchOption.AllDirectories);
		var List = new System.Collections.Generic.List<string>();
		List.AddRange(ret);
        
		// The lazy match stops at the first closing quote and parenthesis, and . does not cross
		// newlines. For example, _("Start") yields the key Start.
		var regex = new Regex("_\\(\"(?<key>.*?)\"\\)");

		foreach (var i in List)
		{
			var str=UtilFile.ReadFile(i);
			var matches = regex.Matches(str);
			
			if (matches != null && matches.Count > 0)
			{
				foreach (Match match in matches)
				{
					Debug.LogError("m "+ match);
					
					var key= match.Groups["key"].Value.Trim();
					if(string.IsNullOrEmpty(key))continue;
					
					// Values are left empty so GetText falls back to the key until a translation
					// is filled in. Keys repeated across files collapse to one entry.
					dic[key] = string.Empty;
				}
			}
		}

		return dic;
	}

}
