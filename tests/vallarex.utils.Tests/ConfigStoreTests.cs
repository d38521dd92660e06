using System;
using System.IO;
using System.Xml;
using VALLAREX.Configuration;
using Xunit;

namespace VALLAREX.Utils.Tests
{
    // XmlConfigStorage on a stored file whose section "parent" holds a nested section "child"
    // with an item of the same key, written before the parent's own items.
    public class ConfigStoreTests
    {
        static string StoredFile(string parentItems)
        {
            string file = Path.Combine(Path.GetTempPath(), "xmlstore-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file,
                "<sections><section name=\"parent\"><section name=\"child\"><item key=\"k\" value=\"c\" /></section>"
                + parentItems + "</section></sections>");
            return file;
        }

        static string Value(string file, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNode item = doc.SelectSingleNode(xpath);
            return item == null ? null : item.Attributes["value"].Value;
        }

        [Fact]
        public void DeleteKeyRemovesTheSectionsOwnItemNotTheNestedOne()
        {
            string file = StoredFile("<item key=\"k\" value=\"p\" />");

            new XmlConfigStorage(file).DeleteKey("parent", "k");

            Assert.Null(Value(file, "/sections/section[@name='parent']/item[@key='k']"));
            Assert.Equal("c", Value(file, "//section[@name='child']/item[@key='k']"));
        }

        [Fact]
        public void SetKeyGivesTheSectionItsOwnItemAndLeavesTheNestedOne()
        {
            string file = StoredFile("");

            new XmlConfigStorage(file).SetKey("parent", "k", "p");

            Assert.Equal("p", Value(file, "/sections/section[@name='parent']/item[@key='k']"));
            Assert.Equal("c", Value(file, "//section[@name='child']/item[@key='k']"));
        }
    }
}
