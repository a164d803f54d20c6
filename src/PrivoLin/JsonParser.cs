/*
 * Static helpers turn objects into JSON text and back with DataContractJsonSerializer, passing
 * UTF-8 bytes through a memory stream. The generic type argument, not the object's runtime type,
 * sets the contract used.
 */
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;

namespace PrivoLin
{
	public class JsonParser
	{
		public static string GetJsonString<T>(T t)
		{
			DataContractJsonSerializer dataContractJSonSerializer;
			MemoryStream memoryStream = new MemoryStream();
			dataContractJSonSerializer = new DataContractJsonSerializer(typeof(T));
			dataContractJSonSerializer.WriteObject(memoryStream, t);
			// ToArray copies the whole buffer regardless of the stream's position, so the written
			// bytes decode without rewinding.
			string jsonString = Encoding.UTF8.GetString(memoryStream.ToArray());
			memoryStream.Close();
			return jsonString;
		}

		public static T GetJsonObject<T>(string jsonString)
		{
			DataContractJsonSerializer dataContractJSonSerializer = new DataContractJsonSerializer(typeof(T));
			MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
			T objFromJson = (T)dataContractJSonSerializer.ReadObject(memoryStream);
			return objFromJson;
		}

		public static T GetJsonObject<T>(Stream jsonStream)
		{
			DataContractJsonSerializer dataContractJSonSerializer = new DataContractJsonSerializer(typeof(T));
			// Reading starts at the stream's current position.
			T objFromJson = (T)dataContractJSonSerializer.ReadObject(jsonStream);
			return objFromJson;
		}
	}
}
