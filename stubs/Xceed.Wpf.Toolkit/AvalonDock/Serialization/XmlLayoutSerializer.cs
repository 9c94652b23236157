// Stand-in for Xceed's Extended WPF Toolkit (see README.md): AvalonDock's XmlLayoutSerializer. It
// saves the layout tree as XML and restores the Title of each content by its ContentId.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    public class XmlLayoutSerializer
    {
        readonly DockingManager manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            this.manager = manager;
        }

        public void Serialize(Stream stream)
        {
            using (XmlWriter writer = XmlWriter.Create(stream)) {
                Write(writer, manager.Layout);
            }
        }

        /// <summary>
        /// Throws an XmlException for XML that can't be read.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            Dictionary<string, string> titles = new Dictionary<string, string>();
            foreach (XElement element in XDocument.Load(stream).Descendants()) {
                string id = (string)element.Attribute("ContentId");
                if (id != null) {
                    titles[id] = (string)element.Attribute("Title");
                }
            }
            // Only titles come back: panes, sizes and the order of contents keep the layout built
            // from XAML, whereas AvalonDock's Deserialize replaces the manager's whole layout with
            // the one read.
            Restore(manager.Layout, titles);
        }

        static void Write(XmlWriter writer, LayoutElement element)
        {
            writer.WriteStartElement(element.GetType().Name);
            element.WriteAttributes(writer);
            foreach (LayoutElement child in element.Elements) {
                Write(writer, child);
            }
            writer.WriteEndElement();
        }

        static void Restore(LayoutElement element, Dictionary<string, string> titles)
        {
            LayoutContent content = element as LayoutContent;
            string title;
            if (content != null && content.ContentId != null && titles.TryGetValue(content.ContentId, out title)) {
                content.Title = title;
            }
            foreach (LayoutElement child in element.Elements) {
                Restore(child, titles);
            }
        }
    }
}
