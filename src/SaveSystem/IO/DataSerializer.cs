/*
 * Stores save data in two ways. Objects are written to binary files with BinaryFormatter, and
 * FileData is written as XML text kept in PlayerPrefs under a profile-name key. Binary reads go
 * through SaveDataBinder, which resolves only a limited set of types. Any other type in the stream
 * ends the read with a SerializationException.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml.Serialization;

namespace SaveSystem.IO
{
    public class DataSerializer
    {
        public DataSerializer(){}

 
        public void SerializeObject(String fileName, Object objToSerialize)
        {
            // FileMode.Create replaces any existing file of that name, so each call rewrites the
            // whole file.
            Stream stream = File.Open(fileName, FileMode.Create);
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(stream, objToSerialize);
            stream.Close();
        }
    

        public Object DeserializeObject(String fileName)
        {
                Object objectToSerialize = null;
                Stream stream = File.Open(fileName, FileMode.Open);
                BinaryFormatter bFormatter = new BinaryFormatter();
                // The binder is set before Deserialize, so every type named in the stream is
                // checked while it is being resolved.
                bFormatter.Binder = new SaveDataBinder();
                objectToSerialize = bFormatter.Deserialize(stream);
                stream.Close();
                return objectToSerialize;
        }
        

        public FileData DeserializeXmlObject(String profileName)
        {
            // An absent key reads as an empty string, which XmlSerializer cannot parse as a
            // document.
            String res = UnityEngine.PlayerPrefs.GetString(profileName);
            System.IO.Stream stream = ToStream(res);
            var serializer = new XmlSerializer(typeof(FileData));

            FileData save = null;

            save = (FileData)serializer.Deserialize(stream);
            return save;
        }

        public void SerializeXmlObject(String profileName, FileData objToSerialize)
        {
            using (System.IO.MemoryStream mstream = new System.IO.MemoryStream())
            {
                String value = string.Empty;

                var serializer = new XmlSerializer(typeof(FileData));
                serializer.Serialize(mstream, objToSerialize);
                // Rewinds the stream after writing so the reader starts at the beginning of the
                // XML.
                mstream.Position = 0;
                
                System.IO.TextReader reader = new System.IO.StreamReader(mstream);

                value = reader.ReadToEnd();
                UnityEngine.PlayerPrefs.SetString(profileName, value);
            }
        }


        /// <summary>
        /// Writes the string through a StreamWriter using its default encoding, flushes it into the
        /// memory stream, and rewinds it to position 0. The stream is returned open for the caller
        /// to read.
        /// </summary>
        private Stream ToStream(String str)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        private sealed class SaveDataBinder : SerializationBinder
        {
            public override Type BindToType(String assemblyName, String typeName)
            {
                // Resolves the type from its assembly-qualified name. An unknown type, or one that
                // IsAllowed rejects, makes the whole deserialization fail.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in save data: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type. FileData, String and primitive types pass.
            /// Otherwise, only types in System.Collections.Generic pass, and then only if every
            /// generic argument passes in turn. For example, Dictionary&lt;string, FileData&gt;
            /// passes through its String and FileData arguments.
            /// </summary>
            private static Boolean IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type == typeof(FileData) || type == typeof(String) || type.IsPrimitive) return true;
                if (type.Namespace != "System.Collections.Generic") return false;
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg)) return false;
                }
                return true;
            }
        }
    }
}
