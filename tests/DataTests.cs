using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Utils.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// XMLManager's document on disk; HashtableExtension's reads.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Reads by name, writes back only on commit, a new document replaces the old one, and a
        /// missing or malformed file fails leaving the open one.
        /// </summary>
        [Fact]
        public void XmlOpenReadWriteAndCommit()
        {
            string first = Path.Combine(Host.NewDevice(), "first.xml"), second = first + "2";
            File.WriteAllText(first, "<?xml version=\"1.0\"?><cards><card id=\"3\"><en>Red</en></card></cards>");
            File.WriteAllText(second, "<cards><card id=\"7\"><en>Blue</en></card></cards>");
            var xml = XMLManager.instance;
            Assert.True(xml.Open(first));
            Assert.Equal("Red", xml.GetValue("en"));
            Assert.Null(xml.GetChildNode("en"));
            xml.SetValue("en", "Green", false);
            xml.SetAttributes("card", new[] { "id", "4" }, false);
            Assert.Contains("Red", File.ReadAllText(first));
            xml.Commit();
            Assert.True(xml.Open(second));
            Assert.Equal("Blue", xml.GetValue("en"));
            Assert.False(xml.Open(first + "x"));
            Assert.Equal("7", xml.GetAttribute("card", "id"));
            File.WriteAllText(first + "x", "<cards><card id=\"8\">");
            Assert.False(xml.Open(first + "x"));
            xml.SetValue("en", "Navy", true);
            Assert.Matches("id=\"7\">\\s*<en>Navy", File.ReadAllText(second));
            Assert.True(xml.Open(first));
            Assert.Equal("Green", xml.GetValue("en"));
            Assert.Equal("4", xml.GetAttribute("id", xml.GetChildNode("card")));
        }

        /// <summary>
        /// Numbers parse only from text, with a dot in any culture; a missing or mistyped entry
        /// gives the default.
        /// </summary>
        [Fact]
        public void HashtableReads()
        {
            var table = new Hashtable { { "count", "12" }, { "boxed", 12 }, { "ratio", "0.5" }, { "ids", new List<int> { 1 } } };
            Assert.Equal(12, table.ParseInt("count"));
            Assert.Equal(0, table.ParseInt("boxed"));
            Assert.False(table.TryParseInt("missing", out int value));
            var culture = CultureInfo.CurrentCulture;
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                Assert.Equal(0.5f, table.ParseFloat("ratio"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Null(table.ParseString("boxed"));
            Assert.Single(table.ParseList<int>("ids"));
            Assert.Null(table.ParseList<object>("ids"));
        }
    }
}
