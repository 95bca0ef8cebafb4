/*
 * A Dictionary that XmlSerializer can read and write through IXmlSerializable. Keys and values
 * each go through their own XmlSerializer. ReadXml adds to any entries already held and does not
 * clear them first. Both methods work out whether they are at the top of a document or inside an
 * element a caller has opened, so the same data reads back either way.
 */
namespace RenviRia.SharpWebBrowser {
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// XML として読み書きできる Dictionary です。各項目は
    /// &lt;item&gt;&lt;key&gt;…&lt;/key&gt;&lt;value&gt;…&lt;/value&gt;&lt;/item&gt; で、キーと値は XmlSerializer を通ります。
    /// 新しい XmlWriter に書くときは項目を &lt;dictionary&gt; で包み、開いた要素の中ではそのまま書きます。
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable {
        const string wrapName = "dictionary", itemName = "item", keyName = "key", valueName = "value";

        public XmlSchema GetSchema() {
            // IXmlSerializable expects null here when no schema is offered.
            return null;
        }

        public void ReadXml( XmlReader reader ) {
            var keySerializer = new XmlSerializer( typeof( TKey ) );
            var valueSerializer = new XmlSerializer( typeof( TValue ) );

            // A fresh reader, or one on the element that wraps the items, is moved into it first.
            // Inside an open root element the reader already stands on the first item or the end.
            reader.MoveToContent();
            // On <dictionary> the name is not "item", so wrapped is true and the wrapper is
            // entered. On <item>, or on an end tag, wrapped is false and the loop starts at once.
            // Any element name other than item counts as the wrapper.
            bool wrapped = reader.IsStartElement() && reader.LocalName != itemName;
            if( wrapped ) {
                // An empty <dictionary/> has no end tag to match, so it is consumed with one Read
                // and nothing is added.
                if( reader.IsEmptyElement ) {
                    reader.Read();
                    return;
                }
                reader.ReadStartElement();
            }
            // MoveToContent skips whitespace and comments. The loop stops at the first node that
            // is not an <item>, normally the wrapper's or caller's end tag.
            while( reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == itemName ) {
                reader.ReadStartElement( itemName );
                reader.ReadStartElement( keyName );
                // The serializer reads the value's own root element, such as <string>a</string>
                // for a string key, leaving the reader on </key>.
                var key = (TKey)keySerializer.Deserialize( reader );
                reader.ReadEndElement();
                reader.ReadStartElement( valueName );
                var value = (TValue)valueSerializer.Deserialize( reader );
                reader.ReadEndElement();
                reader.ReadEndElement();
                // Add throws ArgumentException on a duplicate key, whether it repeats in the XML
                // or is already in the dictionary.
                this.Add( key, value );
            }
            if( wrapped ) {
                reader.ReadEndElement();
            }
        }

        public void WriteXml( XmlWriter writer ) {
            var keySerializer = new XmlSerializer( typeof( TKey ) );
            var valueSerializer = new XmlSerializer( typeof( TValue ) );

            // WriteState.Start means nothing is written yet, so the dictionary is the root and
            // needs <dictionary>. When XmlSerializer calls this method, it has already opened the
            // containing element.
            bool wrapped = writer.WriteState == WriteState.Start;
            if( wrapped ) {
                writer.WriteStartElement( wrapName );
            }
            foreach( var pair in this ) {
                writer.WriteStartElement( itemName );
                writer.WriteStartElement( keyName );
                keySerializer.Serialize( writer, pair.Key );
                writer.WriteEndElement();
                writer.WriteStartElement( valueName );
                valueSerializer.Serialize( writer, pair.Value );
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            if( wrapped ) {
                writer.WriteEndElement();
            }
        }
    }
}
