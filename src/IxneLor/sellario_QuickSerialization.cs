using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace IxneLor
{
	// Typed key/value store for the save data (profiles, dialogs, examples): a binary file (the profile),
	// one PlayerPrefs string, or an xml file.
	// Values: bool, int, float, double, string, Vector2, 1D arrays and dictionaries of those.
	public class sellario_QuickSerialization : sellario_Singleton<sellario_QuickSerialization>
	{
		// The file, relative to the save folder and beginning with "/" (eg: "/TmFtZQ==.sellario").
		public string filePath = string.Empty;

		// File used when no filePath is set; it is not a profile.
		private const string defaultFilePath = "/sellario_QuickSerialization.dat";

		// First bytes of every binary file SaveToFile writes, so the profiles are told from other files.
		private const string signature = "SELLARIOQS1";

		private static readonly Type[] types = { typeof(bool), typeof(int), typeof(float), typeof(double), typeof(string), typeof(Vector2) };

		private Dictionary<string, object> data = new Dictionary<string, object>();

		public void ResetData()
		{
			data.Clear();
		}

		public void AddData<T>(string key, T value)
		{
			data[key] = value;
		}

		// The value converted to T (an int read as string gives "666", a "3" read as int gives 3);
		// default(T) when the key is missing.
		public T GetData<T>(string key)
		{
			object value;
			if (!data.TryGetValue(key, out value) || value == null)
			{
				return default(T);
			}
			if (value is T)
			{
				return (T)value;
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public Type GetDataType(string key)
		{
			object value;
			return data.TryGetValue(key, out value) && value != null ? value.GetType() : null;
		}

		public bool IsData(string key)
		{
			return data.ContainsKey(key);
		}

		public void RemoveData(string key)
		{
			data.Remove(key);
		}

		public void Add1DArray<T>(string key, T[] array)
		{
			data[key] = array.Clone();
		}

		public T[] Get1DArray<T>(string key)
		{
			return GetData<T[]>(key);
		}

		// Dictionaries are copied in and out, so later changes to the caller's one don't change the stored data.
		public void AddDictionary<TKey, TValue>(string key, Dictionary<TKey, TValue> dictionary)
		{
			data[key] = new Dictionary<TKey, TValue>(dictionary);
		}

		// An empty dictionary when the key is missing.
		public Dictionary<TKey, TValue> GetDictionary<TKey, TValue>(string key)
		{
			Dictionary<TKey, TValue> stored = GetData<Dictionary<TKey, TValue>>(key);
			return stored != null ? new Dictionary<TKey, TValue>(stored) : new Dictionary<TKey, TValue>();
		}

		private string GetPath(string extension)
		{
			string path = Defines.GetSavePath() + (filePath.Length > 0 ? filePath : defaultFilePath);
			return extension == null ? path : Path.ChangeExtension(path, extension);
		}

		public void SaveToFile()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(GetPath(null)));
			File.WriteAllBytes(GetPath(null), ToBytes());
		}

		// A missing file leaves the data as it is.
		public void LoadFromFile()
		{
			if (File.Exists(GetPath(null)))
			{
				FromBytes(File.ReadAllBytes(GetPath(null)));
			}
		}

		// The profile files SaveToFile wrote in the save folder, sorted by name.
		public string[] GetBinaryFileList()
		{
			string folder = Defines.GetSavePath();
			if (!Directory.Exists(folder))
			{
				return new string[0];
			}
			List<string> files = new List<string>();
			foreach (string file in Directory.GetFiles(folder))
			{
				byte[] bytes = File.ReadAllBytes(file);
				if (Path.GetFileName(file) != defaultFilePath.Substring(1) && Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, signature.Length)) == signature)
				{
					files.Add(file);
				}
			}
			files.Sort(StringComparer.Ordinal);
			return files.ToArray();
		}

		public void SaveToPrefs()
		{
			PlayerPrefs.SetString(Defines.GetPrefabDefaultKey() + "QuickSerialization", Convert.ToBase64String(ToBytes()));
			PlayerPrefs.Save();
		}

		public void LoadFromPrefs()
		{
			string key = Defines.GetPrefabDefaultKey() + "QuickSerialization";
			if (PlayerPrefs.HasKey(key))
			{
				FromBytes(Convert.FromBase64String(PlayerPrefs.GetString(key)));
			}
		}

		// <Data><Values><Key/><Type/><Value/></Values>...</Data>, as the game's other xml files; arrays and
		// dictionaries hold one <Item> (with a Key attribute for dictionaries) for each element.
		public void SaveToXMLFile()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Data");
			doc.AppendChild(root);
			foreach (KeyValuePair<string, object> entry in data)
			{
				XmlElement values = doc.CreateElement("Values");
				root.AppendChild(values);
				values.AppendChild(doc.CreateElement("Key")).InnerText = entry.Key;
				values.AppendChild(doc.CreateElement("Type")).InnerText = TypeName(entry.Value);
				XmlElement value = (XmlElement)values.AppendChild(doc.CreateElement("Value"));
				if (entry.Value is IDictionary)
				{
					foreach (DictionaryEntry item in (IDictionary)entry.Value)
					{
						XmlElement element = (XmlElement)value.AppendChild(doc.CreateElement("Item"));
						element.SetAttribute("Key", ToText(item.Key));
						element.InnerText = ToText(item.Value);
					}
				}
				else if (entry.Value is Array)
				{
					foreach (object item in (Array)entry.Value)
					{
						value.AppendChild(doc.CreateElement("Item")).InnerText = ToText(item);
					}
				}
				else if (entry.Value != null)
				{
					value.InnerText = ToText(entry.Value);
				}
			}
			Directory.CreateDirectory(Path.GetDirectoryName(GetPath(".xml")));
			doc.Save(GetPath(".xml"));
		}

		public void LoadFromXMLFile()
		{
			if (!File.Exists(GetPath(".xml")))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(GetPath(".xml"));
			data.Clear();
			foreach (XmlNode values in doc.SelectNodes("/Data/Values"))
			{
				string[] typeNames = values["Type"].InnerText.Split(':');
				XmlNodeList items = values["Value"].SelectNodes("Item");
				object value;
				if (typeNames.Length == 2)
				{
					IDictionary dictionary = NewDictionary(FromName(typeNames[0]), FromName(typeNames[1]));
					foreach (XmlElement item in items)
					{
						dictionary.Add(FromText(FromName(typeNames[0]), item.GetAttribute("Key")), FromText(FromName(typeNames[1]), item.InnerText));
					}
					value = dictionary;
				}
				else if (typeNames[0].EndsWith("[]"))
				{
					Type elementType = FromName(typeNames[0].Substring(0, typeNames[0].Length - 2));
					Array array = Array.CreateInstance(elementType, items.Count);
					for (int i = 0; i < items.Count; i++)
					{
						array.SetValue(FromText(elementType, items[i].InnerText), i);
					}
					value = array;
				}
				else
				{
					value = typeNames[0] == "null" ? null : FromText(FromName(typeNames[0]), values["Value"].InnerText);
				}
				data[values["Key"].InnerText] = value;
			}
		}

		private static string TypeName(object value)
		{
			if (value == null)
			{
				return "null";
			}
			Type type = value.GetType();
			if (value is IDictionary)
			{
				return type.GetGenericArguments()[0].Name + ":" + type.GetGenericArguments()[1].Name;
			}
			return type.Name;
		}

		private static Type FromName(string name)
		{
			foreach (Type type in types)
			{
				if (type.Name == name)
				{
					return type;
				}
			}
			return null;
		}

		private static string ToText(object value)
		{
			if (value is Vector2)
			{
				Vector2 v = (Vector2)value;
				return ToText(v.x) + ";" + ToText(v.y);
			}
			if (value is float)
			{
				return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			}
			if (value is double)
			{
				return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static object FromText(Type type, string text)
		{
			if (type == typeof(Vector2))
			{
				string[] parts = text.Split(';');
				return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private static IDictionary NewDictionary(Type keyType, Type valueType)
		{
			return (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(keyType, valueType));
		}

		// Binary form: the signature, the number of entries, then each key and value. A value is 'S' (one
		// element), 'A' (an array) or 'D' (a dictionary), then its element types' indexes and the elements,
		// each as its xml text.
		private byte[] ToBytes()
		{
			MemoryStream stream = new MemoryStream();
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(Encoding.ASCII.GetBytes(signature));
				writer.Write(data.Count);
				foreach (KeyValuePair<string, object> entry in data)
				{
					writer.Write(entry.Key);
					if (entry.Value is IDictionary)
					{
						IDictionary dictionary = (IDictionary)entry.Value;
						Type[] args = entry.Value.GetType().GetGenericArguments();
						writer.Write('D');
						writer.Write(Array.IndexOf(types, args[0]));
						writer.Write(Array.IndexOf(types, args[1]));
						writer.Write(dictionary.Count);
						foreach (DictionaryEntry item in dictionary)
						{
							WriteElement(writer, item.Key);
							WriteElement(writer, item.Value);
						}
					}
					else if (entry.Value is Array)
					{
						Array array = (Array)entry.Value;
						writer.Write('A');
						writer.Write(Array.IndexOf(types, array.GetType().GetElementType()));
						writer.Write(array.Length);
						foreach (object item in array)
						{
							WriteElement(writer, item);
						}
					}
					else
					{
						// A null value is kept as a null string.
						writer.Write('S');
						writer.Write(entry.Value == null ? Array.IndexOf(types, typeof(string)) : Array.IndexOf(types, entry.Value.GetType()));
						WriteElement(writer, entry.Value);
					}
				}
			}
			return stream.ToArray();
		}

		private static void WriteElement(BinaryWriter writer, object value)
		{
			writer.Write(value != null);
			if (value != null)
			{
				writer.Write(ToText(value));
			}
		}

		private static object ReadElement(BinaryReader reader, Type type)
		{
			return reader.ReadBoolean() ? FromText(type, reader.ReadString()) : null;
		}

		private void FromBytes(byte[] bytes)
		{
			using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
			{
				reader.ReadBytes(signature.Length);
				data.Clear();
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					string key = reader.ReadString();
					char kind = reader.ReadChar();
					Type type = types[reader.ReadInt32()];
					if (kind == 'D')
					{
						Type valueType = types[reader.ReadInt32()];
						IDictionary dictionary = NewDictionary(type, valueType);
						int length = reader.ReadInt32();
						for (int j = 0; j < length; j++)
						{
							object itemKey = ReadElement(reader, type);
							dictionary.Add(itemKey, ReadElement(reader, valueType));
						}
						data[key] = dictionary;
					}
					else if (kind == 'A')
					{
						Array array = Array.CreateInstance(type, reader.ReadInt32());
						for (int j = 0; j < array.Length; j++)
						{
							array.SetValue(ReadElement(reader, type), j);
						}
						data[key] = array;
					}
					else
					{
						data[key] = ReadElement(reader, type);
					}
				}
			}
		}
	}
}
