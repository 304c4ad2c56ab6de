using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TeltaRio
{
    /// <summary>
    /// An SD data project (.sddp): the folders imported into it, each with the alias the tree
    /// shows. The file is this class as XML; Load throws on a file that is not one.
    /// </summary>
    public class SdDataProject
    {
        public List<SdDataFolder> Folders { get; set; }

        public SdDataProject()
        {
            Folders = new List<SdDataFolder>();
        }

        public void Save(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                new XmlSerializer(typeof(SdDataProject)).Serialize(stream, this);
            }
        }

        public static SdDataProject Load(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (SdDataProject)new XmlSerializer(typeof(SdDataProject)).Deserialize(stream);
            }
        }
    }

    public class SdDataFolder
    {
        [XmlAttribute]
        public string Path { get; set; }

        [XmlAttribute]
        public string Alias { get; set; }
    }
}
