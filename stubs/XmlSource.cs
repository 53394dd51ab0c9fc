// Stand-in for Barrage.Content.XmlSource, outside code that can't be had here: the text of a map's
// XML file. XmlSourceImporter reads the whole file at content build time; the game reads it back
// through MonoGame's reflective reader.
using System.IO;
using Microsoft.Xna.Framework.Content.Pipeline;

namespace Barrage.Content
{
    public class XmlSource
    {
        public string XmlCode;
    }

    [ContentImporter(".xml", DisplayName = "XmlSource Importer", DefaultProcessor = "PassThroughProcessor")]
    public class XmlSourceImporter : ContentImporter<XmlSource>
    {
        public override XmlSource Import(string filename, ContentImporterContext context)
        {
            return new XmlSource { XmlCode = File.ReadAllText(filename) };
        }
    }
}
