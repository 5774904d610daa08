// Stand-in for the SecuredPlayerPrefs plug-in: whole numbers kept by key, each with an HMAC made from
// the secret key, saved to a file in the user's local application data folder. A value whose check
// does not match reads as the default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public static class SecuredPlayerPrefs
{
	static string secretKey = "";
	static Dictionary<string, string> values;
	static string File => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SecuredPlayerPrefs.txt");

	static Dictionary<string, string> Values => values ??= System.IO.File.Exists(File)
		? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
		: new Dictionary<string, string>();

	static string Check(string key, int value) =>
		Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(secretKey), Encoding.UTF8.GetBytes(key + "=" + value)));

	public static void SetSecretKey(string key) => secretKey = key;
	public static bool HasKey(string key) => Values.ContainsKey(key);
	public static void SetInt(string key, int value) => Values[key] = value + ":" + Check(key, value);

	public static int GetInt(string key, int defaultValue)
	{
		string[] stored = Values.TryGetValue(key, out string s) ? s.Split(':') : null;
		return stored != null && int.TryParse(stored[0], out int value) && stored[1] == Check(key, value) ? value : defaultValue;
	}

	public static void Save()
		=> System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));

	// No script calls it: it lets a test start as a new player.
	public static void DeleteAll()
	{
		values = new Dictionary<string, string>();
		System.IO.File.Delete(File);
	}
}
