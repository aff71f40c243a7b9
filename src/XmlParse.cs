using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes one XML file of the Resources folder by its path there, without extension.
/// </summary>
public class XmlParse
{
    string path;

    public XmlParse(string path)
    {
        this.path = path;
    }

    public T Load<T>()
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }

    public void Save<T>(T data)
    {
        using (StreamWriter writer = new StreamWriter(Path.Combine(Application.dataPath, "Resources", path + ".xml")))
        {
            new XmlSerializer(typeof(T)).Serialize(writer, data);
        }
    }
}
