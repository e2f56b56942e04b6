using UnityEngine;
using System.Runtime.Serialization;

namespace SaveSystem.IO
{
    [System.Serializable]
	public class FileData : ISerializable {
		
		public string data;
		
		/// <summary>
		/// XmlSerializer, which DataSerializer's XML helpers use, needs a parameterless constructor.
		/// </summary>
		public FileData() {
		}
		
		public FileData(string data) {
			this.data = data;
		}
		
		/// <summary>
		/// Deserialization calls this constructor to rebuild the object; without it, reading the
		/// saved object back throws.
		/// </summary>
		public FileData(SerializationInfo sInfo, StreamingContext contextArg) {
			data = (string)sInfo.GetValue("data", typeof(string)); //this uses the label defined in GetObjectData
		}
		
		public void GetObjectData(SerializationInfo sInfo, StreamingContext contextArg) {
			sInfo.AddValue("data", data); //this serializes the string with the label "data"
		}
		
		public void printData() {
			Debug.Log("data - " + data);
		}
	}
}
