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
	// Typed key/value store for the save data (profiles, dialogs, examples).
	// Saved as a binary file (the profile), one PlayerPrefs string, or an xml file.
	// Values: bool, int, float, double, string, Vector2, Vector3, 1D arrays and dictionaries of those.
	public class sellario_QuickSerialization : sellario_Singleton<sellario_QuickSerialization>
	{
		// The file, relative to the save folder and beginning with "/" (eg: "/TmFtZQ==.sellario").
		public string filePath = string.Empty;

		// File used when no filePath is set. It is not a profile, so GetBinaryFileList leaves it out.
		private const string defaultFileName = "sellario_QuickSerialization.dat";

		// PlayerPrefs key (after the prefab default key) of SaveToPrefs.
		private const string prefsKeyName = "QuickSerialization";

		// First bytes of every binary file this writes, then the format version.
		private static readonly byte[] fileSignature = Encoding.ASCII.GetBytes("SELLARIOQS");
		private const byte fileVersion = 1;

		// Type tags: the scalar types by their index + 1, then arrays and dictionaries (followed by their own types).
		private static readonly Type[] scalarTypes = { typeof(bool), typeof(int), typeof(float), typeof(double), typeof(string), typeof(Vector2), typeof(Vector3) };
		private static readonly string[] scalarNames = { "bool", "int", "float", "double", "string", "Vector2", "Vector3" };
		private const byte arrayTag = 20;
		private const byte dictionaryTag = 21;

		// One stored value with the type it was added as (a null string keeps its type).
		private class sellario_QSValue
		{
			public Type type;
			public object value;

			public sellario_QSValue(Type type, object value)
			{
				this.type = type;
				this.value = value;
			}
		}

		private Dictionary<string, sellario_QSValue> data = new Dictionary<string, sellario_QSValue>();

		#region Data

		// Remove every value.
		public void ResetData()
		{
			data.Clear();
		}

		// Add a value, or replace the one with the same key.
		public void AddData<T>(string key, T value)
		{
			object boxed = value;
			data[key] = new sellario_QSValue(boxed != null ? boxed.GetType() : typeof(T), CopyValue(boxed));
		}

		// The value converted to T (an int read as string gives "666", a "3" read as int gives 3).
		// default(T) when the key is missing or the value doesn't convert.
		public T GetData<T>(string key)
		{
			sellario_QSValue stored;

			if (!data.TryGetValue(key, out stored))
			{
				return default(T);
			}

			object result;

			if (!TryConvert(stored.value, typeof(T), out result))
			{
				Debug.LogWarning("Data " + key + " of type " + stored.type + " can't be read as " + typeof(T) + ".");
				return default(T);
			}

			return result == null ? default(T) : (T)result;
		}

		// The type of the stored value, null when the key is missing.
		public Type GetDataType(string key)
		{
			sellario_QSValue stored;

			if (data.TryGetValue(key, out stored))
			{
				return stored.type;
			}

			return null;
		}

		public bool IsData(string key)
		{
			return data.ContainsKey(key);
		}

		public void RemoveData(string key)
		{
			data.Remove(key);
		}

		// Store a copy of the array.
		public void Add1DArray<T>(string key, T[] array)
		{
			data[key] = new sellario_QSValue(typeof(T[]), CopyValue(array));
		}

		// A copy of the stored array, its elements converted to T; null when missing.
		public T[] Get1DArray<T>(string key)
		{
			return GetData<T[]>(key);
		}

		// Store a copy of the dictionary.
		public void AddDictionary<TKey, TValue>(string key, Dictionary<TKey, TValue> dictionary)
		{
			data[key] = new sellario_QSValue(typeof(Dictionary<TKey, TValue>), CopyValue(dictionary));
		}

		// A copy of the stored dictionary; an empty one when missing.
		public Dictionary<TKey, TValue> GetDictionary<TKey, TValue>(string key)
		{
			Dictionary<TKey, TValue> result = GetData<Dictionary<TKey, TValue>>(key);

			return result != null ? result : new Dictionary<TKey, TValue>();
		}

		#endregion Data

		#region Binary file

		// Write every value to the binary file (Defines.GetSavePath() + filePath).
		public void SaveToFile()
		{
			string path = GetBinaryFilePath();

			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, ToBytes());
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is UnauthorizedAccessException))
				{
					throw;
				}
				Debug.LogError("Can't save the data to " + path + ": " + e.Message);
			}
		}

		// Replace the values with the binary file's. A missing or broken file leaves them as they are.
		public void LoadFromFile()
		{
			string path = GetBinaryFilePath();

			if (!File.Exists(path))
			{
				Debug.LogWarning("No data file " + path + " to load.");
				return;
			}

			try
			{
				FromBytes(File.ReadAllBytes(path), path);
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is UnauthorizedAccessException))
				{
					throw;
				}
				Debug.LogError("Can't load the data from " + path + ": " + e.Message);
			}
		}

		// The files SaveToFile wrote in the save folder (the profiles), full paths sorted by name.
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
				if (Path.GetFileName(file) != defaultFileName && HasFileSignature(file))
				{
					files.Add(file);
				}
			}

			files.Sort(string.CompareOrdinal);

			return files.ToArray();
		}

		#endregion Binary file

		#region Prefs

		// Write every value to one PlayerPrefs string.
		public void SaveToPrefs()
		{
			PlayerPrefs.SetString(GetPrefsKey(), Convert.ToBase64String(ToBytes()));
			PlayerPrefs.Save();
		}

		// Replace the values with the ones SaveToPrefs wrote. Nothing saved leaves them as they are.
		public void LoadFromPrefs()
		{
			if (!PlayerPrefs.HasKey(GetPrefsKey()))
			{
				Debug.LogWarning("No data saved in prefs to load.");
				return;
			}

			try
			{
				FromBytes(Convert.FromBase64String(PlayerPrefs.GetString(GetPrefsKey())), "prefs");
			}
			catch (FormatException)
			{
				Debug.LogError("The data saved in prefs is not readable.");
			}
		}

		#endregion Prefs

		#region XML file

		// Write every value to the xml file beside the binary one (same name, .xml).
		public void SaveToXMLFile()
		{
			string path = GetXMLFilePath();

			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));

				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;

				using (XmlWriter writer = XmlWriter.Create(path, settings))
				{
					writer.WriteStartElement("Data");

					foreach (KeyValuePair<string, sellario_QSValue> entry in data)
					{
						if (!IsSupportedType(entry.Value.type))
						{
							Debug.LogWarning("Data " + entry.Key + " of type " + entry.Value.type + " can't be saved.");
							continue;
						}

						writer.WriteStartElement("Values");
						writer.WriteElementString("Key", entry.Key);
						writer.WriteElementString("Type", GetTypeName(entry.Value.type));
						WriteXmlValue(writer, "Value", entry.Value.type, entry.Value.value);
						writer.WriteEndElement();
					}

					writer.WriteEndElement();
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is UnauthorizedAccessException || e is ArgumentException))
				{
					throw;
				}
				Debug.LogError("Can't save the data to " + path + ": " + e.Message);
			}
		}

		// Replace the values with the xml file's. A missing or broken file leaves them as they are.
		public void LoadFromXMLFile()
		{
			string path = GetXMLFilePath();

			if (!File.Exists(path))
			{
				Debug.LogWarning("No xml data file " + path + " to load.");
				return;
			}

			try
			{
				XmlDocument tempFile = new XmlDocument();
				tempFile.XmlResolver = null;
				tempFile.LoadXml(File.ReadAllText(path));

				Dictionary<string, sellario_QSValue> newData = new Dictionary<string, sellario_QSValue>();

				foreach (XmlNode tempNode in tempFile.SelectNodes("/Data/Values"))
				{
					if (tempNode["Key"] == null || tempNode["Type"] == null)
					{
						Debug.LogWarning("Data without key or type in " + path + ".");
						continue;
					}

					string key = tempNode["Key"].InnerText;
					Type type = ParseTypeName(tempNode["Type"].InnerText);

					if (type == null)
					{
						Debug.LogWarning("Data " + key + " has an unknown type " + tempNode["Type"].InnerText + ".");
						continue;
					}

					newData[key] = new sellario_QSValue(type, ReadXmlValue(tempNode["Value"], type));
				}

				data = newData;
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is UnauthorizedAccessException || e is XmlException || e is FormatException || e is OverflowException || e is InvalidCastException || e is ArgumentException))
				{
					throw;
				}
				Debug.LogError("Can't load the data from " + path + ": " + e.Message);
			}
		}

		#endregion XML file

		#region Paths

		private string GetRelativePath()
		{
			string relativePath = string.IsNullOrEmpty(filePath) ? defaultFileName : filePath;

			if (!relativePath.StartsWith("/"))
			{
				relativePath = "/" + relativePath;
			}

			return relativePath;
		}

		private string GetBinaryFilePath()
		{
			return Defines.GetSavePath() + GetRelativePath();
		}

		private string GetXMLFilePath()
		{
			return Defines.GetSavePath() + Path.ChangeExtension(GetRelativePath(), "xml");
		}

		private string GetPrefsKey()
		{
			return Defines.GetPrefabDefaultKey() + prefsKeyName;
		}

		// Does the file begin with the signature of the files SaveToFile writes.
		private static bool HasFileSignature(string path)
		{
			try
			{
				using (FileStream stream = File.OpenRead(path))
				{
					byte[] header = new byte[fileSignature.Length];
					int read = 0;

					while (read < header.Length)
					{
						int count = stream.Read(header, read, header.Length - read);
						if (count <= 0)
						{
							return false;
						}
						read += count;
					}

					for (int i = 0; i < header.Length; ++i)
					{
						if (header[i] != fileSignature[i])
						{
							return false;
						}
					}

					return true;
				}
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		#endregion Paths

		#region Binary format

		// Signature, version, count, then for each value: key, type tag, value.
		private byte[] ToBytes()
		{
			List<string> keys = new List<string>();

			foreach (KeyValuePair<string, sellario_QSValue> entry in data)
			{
				if (IsSupportedType(entry.Value.type))
				{
					keys.Add(entry.Key);
				}
				else
				{
					Debug.LogWarning("Data " + entry.Key + " of type " + entry.Value.type + " can't be saved.");
				}
			}

			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
				{
					writer.Write(fileSignature);
					writer.Write(fileVersion);
					writer.Write(keys.Count);

					foreach (string key in keys)
					{
						sellario_QSValue stored = data[key];
						writer.Write(key);
						WriteType(writer, stored.type);
						WriteValue(writer, stored.type, stored.value);
					}
				}

				return stream.ToArray();
			}
		}

		// Read what ToBytes wrote and replace the values; on a broken source the values stay.
		private void FromBytes(byte[] bytes, string source)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8))
				{
					byte[] header = reader.ReadBytes(fileSignature.Length);

					for (int i = 0; i < fileSignature.Length; ++i)
					{
						if (header.Length != fileSignature.Length || header[i] != fileSignature[i])
						{
							Debug.LogError("The data in " + source + " was not saved by sellario_QuickSerialization.");
							return;
						}
					}

					byte version = reader.ReadByte();

					if (version > fileVersion)
					{
						Debug.LogError("The data in " + source + " has the newer format " + version + ".");
						return;
					}

					int count = reader.ReadInt32();
					Dictionary<string, sellario_QSValue> newData = new Dictionary<string, sellario_QSValue>();

					for (int i = 0; i < count; ++i)
					{
						string key = reader.ReadString();
						Type type = ReadType(reader);
						newData[key] = new sellario_QSValue(type, ReadValue(reader, type));
					}

					data = newData;
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is FormatException || e is ArgumentException))
				{
					throw;
				}
				Debug.LogError("The data in " + source + " is broken: " + e.Message);
			}
		}

		private static void WriteType(BinaryWriter writer, Type type)
		{
			if (type.IsArray)
			{
				writer.Write(arrayTag);
				WriteType(writer, type.GetElementType());
			}
			else if (IsDictionaryType(type))
			{
				Type[] arguments = type.GetGenericArguments();
				writer.Write(dictionaryTag);
				WriteType(writer, arguments[0]);
				WriteType(writer, arguments[1]);
			}
			else
			{
				writer.Write((byte)(Array.IndexOf(scalarTypes, type) + 1));
			}
		}

		private static Type ReadType(BinaryReader reader)
		{
			byte tag = reader.ReadByte();

			if (tag == arrayTag)
			{
				return ReadType(reader).MakeArrayType();
			}

			if (tag == dictionaryTag)
			{
				Type keyType = ReadType(reader);
				Type valueType = ReadType(reader);
				return typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
			}

			if (tag < 1 || tag > scalarTypes.Length)
			{
				throw new FormatException("unknown type tag " + tag);
			}

			return scalarTypes[tag - 1];
		}

		// Arrays: length (-1 for null) and elements. Dictionaries: count (-1 for null), the keys, then the values.
		private static void WriteValue(BinaryWriter writer, Type type, object value)
		{
			if (type.IsArray)
			{
				Array array = (Array)value;
				writer.Write(array == null ? -1 : array.Length);

				if (array != null)
				{
					for (int i = 0; i < array.Length; ++i)
					{
						WriteValue(writer, type.GetElementType(), array.GetValue(i));
					}
				}
			}
			else if (IsDictionaryType(type))
			{
				IDictionary dictionary = (IDictionary)value;
				Type[] arguments = type.GetGenericArguments();
				writer.Write(dictionary == null ? -1 : dictionary.Count);

				if (dictionary != null)
				{
					foreach (object key in dictionary.Keys)
					{
						WriteValue(writer, arguments[0], key);
					}
					foreach (object item in dictionary.Values)
					{
						WriteValue(writer, arguments[1], item);
					}
				}
			}
			else if (type == typeof(bool))
			{
				writer.Write((bool)value);
			}
			else if (type == typeof(int))
			{
				writer.Write((int)value);
			}
			else if (type == typeof(float))
			{
				writer.Write((float)value);
			}
			else if (type == typeof(double))
			{
				writer.Write((double)value);
			}
			else if (type == typeof(string))
			{
				// A flag first, so a null string stays null.
				writer.Write(value != null);
				if (value != null)
				{
					writer.Write((string)value);
				}
			}
			else if (type == typeof(Vector2))
			{
				Vector2 vector = (Vector2)value;
				writer.Write(vector.x);
				writer.Write(vector.y);
			}
			else if (type == typeof(Vector3))
			{
				Vector3 vector = (Vector3)value;
				writer.Write(vector.x);
				writer.Write(vector.y);
				writer.Write(vector.z);
			}
		}

		private static object ReadValue(BinaryReader reader, Type type)
		{
			if (type.IsArray)
			{
				int length = reader.ReadInt32();

				if (length < 0)
				{
					return null;
				}

				Array array = Array.CreateInstance(type.GetElementType(), length);

				for (int i = 0; i < length; ++i)
				{
					array.SetValue(ReadValue(reader, type.GetElementType()), i);
				}

				return array;
			}

			if (IsDictionaryType(type))
			{
				int count = reader.ReadInt32();

				if (count < 0)
				{
					return null;
				}

				Type[] arguments = type.GetGenericArguments();
				object[] keys = new object[count];

				for (int i = 0; i < count; ++i)
				{
					keys[i] = ReadValue(reader, arguments[0]);
				}

				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);

				for (int i = 0; i < count; ++i)
				{
					dictionary[keys[i]] = ReadValue(reader, arguments[1]);
				}

				return dictionary;
			}

			if (type == typeof(bool))
			{
				return reader.ReadBoolean();
			}
			if (type == typeof(int))
			{
				return reader.ReadInt32();
			}
			if (type == typeof(float))
			{
				return reader.ReadSingle();
			}
			if (type == typeof(double))
			{
				return reader.ReadDouble();
			}
			if (type == typeof(string))
			{
				return reader.ReadBoolean() ? reader.ReadString() : null;
			}
			if (type == typeof(Vector2))
			{
				float x = reader.ReadSingle();
				float y = reader.ReadSingle();
				return new Vector2(x, y);
			}

			float vx = reader.ReadSingle();
			float vy = reader.ReadSingle();
			float vz = reader.ReadSingle();
			return new Vector3(vx, vy, vz);
		}

		#endregion Binary format

		#region XML format

		// <Value>text</Value> for a scalar, <Item> children for an array, <Item><Key/><Value/></Item> for a dictionary.
		private static void WriteXmlValue(XmlWriter writer, string elementName, Type type, object value)
		{
			writer.WriteStartElement(elementName);

			if (value == null)
			{
				writer.WriteAttributeString("null", "true");
			}
			else if (type.IsArray)
			{
				Array array = (Array)value;

				for (int i = 0; i < array.Length; ++i)
				{
					WriteXmlValue(writer, "Item", type.GetElementType(), array.GetValue(i));
				}
			}
			else if (IsDictionaryType(type))
			{
				Type[] arguments = type.GetGenericArguments();

				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WriteStartElement("Item");
					WriteXmlValue(writer, "Key", arguments[0], entry.Key);
					WriteXmlValue(writer, "Value", arguments[1], entry.Value);
					writer.WriteEndElement();
				}
			}
			else
			{
				writer.WriteString(FormatScalar(type, value));
			}

			writer.WriteEndElement();
		}

		private static object ReadXmlValue(XmlElement element, Type type)
		{
			if (element == null || element.GetAttribute("null") == "true")
			{
				return null;
			}

			if (type.IsArray)
			{
				List<XmlElement> items = GetChildElements(element, "Item");
				Array array = Array.CreateInstance(type.GetElementType(), items.Count);

				for (int i = 0; i < items.Count; ++i)
				{
					array.SetValue(ReadXmlValue(items[i], type.GetElementType()), i);
				}

				return array;
			}

			if (IsDictionaryType(type))
			{
				Type[] arguments = type.GetGenericArguments();
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);

				foreach (XmlElement item in GetChildElements(element, "Item"))
				{
					object key = ReadXmlValue(item["Key"], arguments[0]);

					if (key == null)
					{
						throw new FormatException("dictionary item without key");
					}

					dictionary[key] = ReadXmlValue(item["Value"], arguments[1]);
				}

				return dictionary;
			}

			return ParseScalar(type, element.InnerText);
		}

		private static List<XmlElement> GetChildElements(XmlElement element, string name)
		{
			List<XmlElement> children = new List<XmlElement>();

			foreach (XmlNode child in element.ChildNodes)
			{
				if (child is XmlElement && child.Name == name)
				{
					children.Add((XmlElement)child);
				}
			}

			return children;
		}

		// Invariant culture text; floats as "R" so they read back exactly. Vectors as "x;y(;z)".
		private static string FormatScalar(Type type, object value)
		{
			if (type == typeof(float))
			{
				return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			}
			if (type == typeof(double))
			{
				return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			}
			if (type == typeof(Vector2))
			{
				Vector2 vector = (Vector2)value;
				return FormatScalar(typeof(float), vector.x) + ";" + FormatScalar(typeof(float), vector.y);
			}
			if (type == typeof(Vector3))
			{
				Vector3 vector = (Vector3)value;
				return FormatScalar(typeof(float), vector.x) + ";" + FormatScalar(typeof(float), vector.y) + ";" + FormatScalar(typeof(float), vector.z);
			}

			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static object ParseScalar(Type type, string text)
		{
			if (type == typeof(string))
			{
				return text;
			}
			if (type == typeof(float))
			{
				return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			if (type == typeof(double))
			{
				return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			if (type == typeof(Vector2) || type == typeof(Vector3))
			{
				string[] parts = text.Split(';');

				if (parts.Length != (type == typeof(Vector2) ? 2 : 3))
				{
					throw new FormatException("bad vector " + text);
				}

				float x = float.Parse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture);
				float y = float.Parse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture);

				if (type == typeof(Vector2))
				{
					return new Vector2(x, y);
				}

				return new Vector3(x, y, float.Parse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture));
			}

			return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
		}

		#endregion XML format

		#region Types

		private static bool IsDictionaryType(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>);
		}

		// The types the files can hold: the scalars, 1D arrays and dictionaries of them.
		private static bool IsSupportedType(Type type)
		{
			if (type.IsArray)
			{
				return type.GetArrayRank() == 1 && IsSupportedType(type.GetElementType());
			}

			if (IsDictionaryType(type))
			{
				Type[] arguments = type.GetGenericArguments();
				return Array.IndexOf(scalarTypes, arguments[0]) >= 0 && IsSupportedType(arguments[1]);
			}

			return Array.IndexOf(scalarTypes, type) >= 0;
		}

		// "int", "double[]", "Dictionary<string,int>".
		private static string GetTypeName(Type type)
		{
			if (type.IsArray)
			{
				return GetTypeName(type.GetElementType()) + "[]";
			}

			if (IsDictionaryType(type))
			{
				Type[] arguments = type.GetGenericArguments();
				return "Dictionary<" + GetTypeName(arguments[0]) + "," + GetTypeName(arguments[1]) + ">";
			}

			return scalarNames[Array.IndexOf(scalarTypes, type)];
		}

		// The type from GetTypeName's text, null if unknown.
		private static Type ParseTypeName(string name)
		{
			name = name.Trim();

			if (name.EndsWith("[]"))
			{
				Type elementType = ParseTypeName(name.Substring(0, name.Length - 2));
				return elementType == null ? null : elementType.MakeArrayType();
			}

			if (name.StartsWith("Dictionary<") && name.EndsWith(">"))
			{
				// Keys are scalars, so the first comma ends the key type.
				string arguments = name.Substring("Dictionary<".Length, name.Length - "Dictionary<".Length - 1);
				int comma = arguments.IndexOf(',');

				if (comma < 0)
				{
					return null;
				}

				Type keyType = ParseTypeName(arguments.Substring(0, comma));
				Type valueType = ParseTypeName(arguments.Substring(comma + 1));

				if (keyType == null || valueType == null)
				{
					return null;
				}

				return typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
			}

			int index = Array.IndexOf(scalarNames, name);

			return index >= 0 ? scalarTypes[index] : null;
		}

		// Copy of arrays and dictionaries, so the store and its callers don't share them.
		private static object CopyValue(object value)
		{
			if (value is Array)
			{
				return ((Array)value).Clone();
			}

			if (value != null && IsDictionaryType(value.GetType()))
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());

				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					copy[entry.Key] = entry.Value;
				}

				return copy;
			}

			return value;
		}

		// Convert a stored value to the asked type: as is, element by element for arrays and
		// dictionaries, else Convert.ChangeType with the invariant culture.
		private static bool TryConvert(object value, Type target, out object result)
		{
			result = null;

			if (value == null)
			{
				// A null string or array is read as null; a value type gets its default from the caller.
				return true;
			}

			if (target.IsInstanceOfType(value))
			{
				result = CopyValue(value);
				return true;
			}

			if (target.IsArray && value is Array)
			{
				Array source = (Array)value;
				Array array = Array.CreateInstance(target.GetElementType(), source.Length);

				for (int i = 0; i < source.Length; ++i)
				{
					object item;

					if (!TryConvert(source.GetValue(i), target.GetElementType(), out item))
					{
						return false;
					}

					if (item != null)
					{
						array.SetValue(item, i);
					}
				}

				result = array;
				return true;
			}

			if (IsDictionaryType(target) && value is IDictionary)
			{
				Type[] arguments = target.GetGenericArguments();
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(target);

				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					object key;
					object item;

					if (!TryConvert(entry.Key, arguments[0], out key) || key == null || !TryConvert(entry.Value, arguments[1], out item))
					{
						return false;
					}

					if (item == null && arguments[1].IsValueType)
					{
						item = Activator.CreateInstance(arguments[1]);
					}

					dictionary[key] = item;
				}

				result = dictionary;
				return true;
			}

			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
			{
				try
				{
					result = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
					return true;
				}
				catch (Exception e)
				{
					if (!(e is InvalidCastException || e is FormatException || e is OverflowException))
					{
						throw;
					}
				}
			}

			return false;
		}

		#endregion Types
	}
}
