using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs under the same keys. Lists of objects (layouts,
/// jigsaw pieces, achievements) are kept as XML text, which is also the text the game sends to the
/// server and gets back at login.
/// </summary>
public static class MyPrefs
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static string GetString(string key, string defaultValue = "")
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Keeps obj as text under key; saveNow also writes the prefs out at once.
	/// </summary>
	public static void Save<T>(T obj, string key, bool saveNow = false)
	{
		SetString(key, GetStringFromObj<T>(obj));
		if (saveNow)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// The object kept under key. With nothing kept it is null, or a new empty object when orNew is set.
	/// </summary>
	public static T Load<T>(string key, bool orNew = false) where T : new()
	{
		T obj = LoadObjFromString<T>(GetString(key, null));
		if (obj == null && orNew)
		{
			obj = new T();
		}
		return obj;
	}

	public static string GetStringFromObj<T>(T obj)
	{
		XmlSerializerNamespaces names = new XmlSerializerNamespaces();
		names.Add(string.Empty, string.Empty);
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.OmitXmlDeclaration = true;
		using (StringWriter text = new StringWriter())
		{
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				new XmlSerializer(typeof(T)).Serialize(writer, obj, names);
			}
			return text.ToString();
		}
	}

	public static T LoadObjFromString<T>(string data)
	{
		if (string.IsNullOrEmpty(data))
		{
			return default(T);
		}
		using (StringReader text = new StringReader(data))
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(text);
		}
	}
}
