/*
 * Stores an object as XML text under a key in EncryptedPlayerPrefs and reads it back. Save
 * serializes with XmlSerializer into a UTF-8 memory buffer. Load re-encodes the stored string and
 * deserializes it, or returns default(T) when the lookup gives null.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text;

public class Prefs
{
	public static void Save<T>(string name, T instance)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));

		using (MemoryStream ms = new MemoryStream())
		{
			using (XmlTextWriter xtw = new XmlTextWriter(ms, System.Text.Encoding.UTF8))
			{
				serializer.Serialize(xtw, instance);
				MemoryStream ms2 = (MemoryStream)xtw.BaseStream;
				byte[] bytes = ms2.ToArray();
				string writtenXml = System.Text.Encoding.UTF8.GetString(bytes);
				// Encoding.UTF8 makes the writer emit a byte-order mark, which decodes to one
				// leading U+FEFF character; removing index 0 keeps it out of the stored string.
				writtenXml = writtenXml.Remove(0, 1);
				EncryptedPlayerPrefs.SetString(name, writtenXml);
			}
		}
	}

	public static T Load<T>(string name)
	{
		string writtenXml = EncryptedPlayerPrefs.GetString(name);
		if (writtenXml == null)
		{
			return default(T);
		}
		else
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(writtenXml));
			T obj = default(T);
			try
			{
				obj = (T)serializer.Deserialize(ms);
			}
			finally
			{
				if (ms != null)
					((System.IDisposable)ms).Dispose();
			}
			return obj;
		}		
	}
}
