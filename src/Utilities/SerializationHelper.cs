/*
 * Round-trips objects through XML strings with XmlSerializer, built for the runtime type when
 * serializing and for the given type when deserializing, so the caller must cast the result. For
 * QuizQuestion, images travel as base64 in ImageString and HintImageString, and their setters
 * rebuild the images on load.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FreeQuizMaker.Utilities
{
    public class SerializationHelper
    {
        static string str_SettingsFileLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\SearchApplication";

        public static string SerializeObject(object obj)
        {
            System.IO.StringWriter sw = new System.IO.StringWriter();
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());

            serializer.Serialize(sw, obj);
            return sw.ToString();

        }

        public static object DeserializeObject(string SerializedXML,Type ObjectType)
        {

             System.IO.StringReader sr = new System.IO.StringReader(SerializedXML);

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(ObjectType);

            return serializer.Deserialize(sr);

        }

       
    }
}
