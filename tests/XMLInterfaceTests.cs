/*
 * Exercises XMLInterface through xUnit: writing documents element by element, loading from a
 * string, saving to a file, typed reads and writes by path, node and node-list handles, the
 * exception log and message logging. Most tests start from Loaded(), which parses Sample into a
 * fresh instance, so no test sees another's changes. Values are addressed by a path plus up to
 * three child indexes, where -1 marks an unused index and used indexes must come first. Console
 * output is captured around printing calls and line endings are normalized to \n before comparing.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace XMLWrapper.Tests
{
    // One class, so the tests that capture the console run one after another.
    public class XMLInterfaceTests
    {
        /// <summary>
        /// Root's children are Name (index 0), Run (1), Grid (2) and Cube (3); Grid holds two A
        /// elements of two B each, so its inner text is 1234, and Cube nests three levels down to
        /// two C values.
        /// </summary>
        private const string Sample =
            "<Root><Name>Rig</Name><Run>7</Run><Grid><A><B>1</B><B>2</B></A><A><B>3</B><B>4</B></A></Grid>" +
            "<Cube><A><B><C>5</C><C>6</C></B></A></Cube></Root>";

        private static XMLInterface Loaded()
        {
            XMLInterface xml = new XMLInterface("Tests");
            xml.UpdateXMLDocumentFromXmlString(Sample);
            return xml;
        }

        /// <summary>
        /// Restoring Console.Out in finally keeps a throwing action from leaving the console
        /// redirected for later tests.
        /// </summary>
        private static string CaptureConsole(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return captured.ToString();
        }

        [Fact]
        public void WriterBuildsDocumentThatLoads()
        {
            XMLInterface xml = new XMLInterface("Tests");
            xml.WriteStartDocument();
            xml.WriteStartElement("Root");
            // Each array item becomes an A child, as the first Contains check below shows.
            xml.WriteOneDimensionElement("One", new string[] { "a", "b" }, 2);
            xml.WriteSingleElementInteger("I", 42);
            xml.WriteSingleElementUnsignedLong("UL", UInt64.MaxValue);
            xml.WriteSingleElementBoolean("Flag", true);
            xml.WriteSingleElementCharacter("Ch", 'x');
            xml.WriteTwoDimensionElement("Two", new string[,] { { "a", "b", "c" }, { "d", "e", "f" } }, 2, 3);
            xml.WriteThreeDimensionElement("Three", new string[,,] { { { "g", "h" } } }, 1, 1, 2);
            // Counts 2 and 3 with a trailing 0 write six copies of "v", which the inner-text read
            // below sees as vvvvvv.
            xml.CreateDataElement("Data", "v", 2, 3, 0);
            xml.CreateDataElementFromArray("Array", new string[] { "p", "q" });
            xml.WriteEndElement();
            xml.LoadXmlDocument();

            Assert.Contains("<One><A>a</A><A>b</A></One><I>42</I>", xml.GetXmlString());
            Assert.Equal(42, xml.GetIntegerFromXmlDocument("/Root/I", -1, -1, -1));
            Assert.Equal(UInt64.MaxValue, xml.GetUnsignedLongFromXmlDocument("/Root/UL", -1, -1, -1));
            Assert.True(xml.GetBooleanFromXmlDocument("/Root/Flag", -1, -1, -1));
            Assert.Equal('x', xml.GetCharacterFromXmlDocument("/Root/Ch", -1, -1, -1));
            // Index (1, 2) picks row two, column three of the 2 by 3 array, which holds "f".
            Assert.Equal("f", xml.GetStringFromXmlDocument("/Root/Two", 1, 2, -1));
            Assert.Equal("h", xml.GetStringFromXmlDocument("/Root/Three", 0, 0, 1));
            Assert.Equal("vvvvvv", xml.GetStringFromXmlDocument("/Root/Data", -1, -1, -1));
            Assert.Contains("<Array><A>p</A><A>q</A></Array>", xml.GetXmlString());
        }

        [Fact]
        public void WriterRejectsZeroOrUnorderedCounts()
        {
            XMLInterface xml = new XMLInterface("Tests");
            xml.WriteStartElement("Root");
            // Counts may end in zeros but may not have a zero before a non-zero count; each call
            // here breaks that and throws ArgumentException.
            Assert.Throws<ArgumentException>(() => xml.WriteTwoDimensionElement("Two", new string[1, 1], 0, 1));
            Assert.Throws<ArgumentException>(() => xml.WriteThreeDimensionElement("Three", new string[1, 1, 1], 1, 0, 1));
            Assert.Throws<ArgumentException>(() => xml.CreateDataElement("Data", "v", 0, 3, 0));
        }

        [Fact]
        public void XmlStringLoadsAndComesBack()
        {
            XMLInterface xml = Loaded();
            // The string comes back exactly as loaded, with no declaration or indentation added.
            Assert.Equal(Sample, xml.GetXmlString());
            // Malformed input surfaces as XmlException rather than as a false or null result.
            Assert.Throws<XmlException>(() => xml.UpdateXMLDocumentFromXmlString("<Root><Open></Root>"));
        }

        [Fact]
        public void DocumentIsSavedToFile()
        {
            XMLInterface xml = Loaded();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                Assert.True(xml.WriteXmlDocumentToFile(file));
                XmlDocument saved = new XmlDocument();
                saved.Load(file);
                Assert.Equal("7", saved.SelectSingleNode("/Root/Run").InnerText);
            }
            finally
            {
                File.Delete(file);
            }
            // This path lies under a deleted file, so it can't be created; the write reports false
            // instead of throwing.
            Assert.False(xml.WriteXmlDocumentToFile(Path.Combine(file, "missing", "out.xml")));
        }

        [Fact]
        public void TypedValuesAreReadByPathAndIndexPattern()
        {
            XMLInterface xml = Loaded();
            Assert.Equal("Rig", xml.GetStringFromXmlDocument("/Root/Name", -1, -1, -1));
            // Index 1 under Root is Run, so an index reaches the same value as the path /Root/Run.
            Assert.Equal(7, xml.GetIntegerFromXmlDocument("/Root", 1, -1, -1));
            // Grid's second A, then its first B, holds 3.
            Assert.Equal((short)3, xml.GetShortFromXmlDocument("/Root/Grid", 1, 0, -1));
            // Cube, then A 0, B 0 and C 1, holds 6.
            Assert.Equal((byte)6, xml.GetByteFromXmlDocument("/Root/Cube", 0, 0, 1));
            // With no indexes the read takes Grid's whole inner text, the digits 1234 joined,
            // which parses as one decimal.
            Assert.Equal(1234m, xml.GetDecimalFromXmlDocument("/Root/Grid", -1, -1, -1));
        }

        [Fact]
        public void TypedValuesAreSetByPath()
        {
            XMLInterface xml = Loaded();
            Assert.True(xml.SetStringAtXmlDocument("/Root/Name", "Barge", -1, -1, -1));
            Assert.True(xml.SetLongAtXmlDocument("/Root/Grid", -9, 0, 1, -1));
            // The Contains check below shows a boolean written as "False", while the other C keeps
            // 6.
            Assert.True(xml.SetBooleanAtXmlDocument("/Root/Cube", false, 0, 0, 0));
            Assert.Equal("Barge", xml.GetStringFromXmlDocument("/Root/Name", -1, -1, -1));
            Assert.Equal(-9L, xml.GetLongFromXmlDocument("/Root/Grid", 0, 1, -1));
            Assert.Contains("<C>False</C><C>6</C>", xml.GetXmlString());
        }

        [Fact]
        public void FailedGetsAndSetsGiveDefaultsAndAreLogged()
        {
            XMLInterface xml = Loaded();
            // Failed reads don't throw: a missing path gives null for strings, an index past
            // Grid's two children gives 0, and a bad pattern gives '0' for characters.
            Assert.Null(xml.GetStringFromXmlDocument("/Root/Missing", -1, -1, -1));
            Assert.Equal(0, xml.GetIntegerFromXmlDocument("/Root/Grid", 5, -1, -1));
            Assert.Equal('0', xml.GetCharacterFromXmlDocument("/Root/Grid", -1, 0, -1));
            Assert.False(xml.SetIntegerAtXmlDocument("/Root/Nowhere", 1, -1, -1, -1));
            // A used index after a -1 is a bad pattern, so this set fails although the path
            // exists.
            Assert.False(xml.SetIntegerAtXmlDocument("/Root/Grid", 1, -1, -1, 0));
            // Each failed read and set adds its path to the log, reads before sets, each followed
            // by a newline.
            Assert.Equal("/Root/Missing\n/Root/Grid\n/Root/Grid\n/Root/Nowhere\n/Root/Grid\n", xml.RetrieveExceptionLog());
        }

        [Fact]
        public void NodeHandleReadsAndSetsValues()
        {
            XMLInterface xml = Loaded();
            // Handles count from 0 in the order GetNode is called, hence name is 1.
            int grid = xml.GetNode("/Root/Grid");
            int name = xml.GetNode("/Root/Name");
            Assert.Equal(1, name);
            Assert.Equal(4u, xml.GetUnsignedIntegerFromNode(grid, 1, 1, -1));
            // Setting through the Grid handle at (0, 0) changes Grid's first B, which the path
            // read below sees as 8.
            Assert.True(xml.SetUnsignedShortValueAtNode(8, grid, 0, 0, -1));
            Assert.True(xml.SetStringValueAtNode("Ship", name, -1, -1, -1));
            Assert.Equal(8, xml.GetIntegerFromXmlDocument("/Root/Grid", 0, 0, -1));
            Assert.Equal("Ship", xml.GetStringFromXmlDocument("/Root/Name", -1, -1, -1));
            // A -1 before a used index makes the set return false rather than throw.
            Assert.False(xml.SetIntegerValueAtNode(1, grid, -1, 0, -1));
            Assert.True(xml.ReleaseXmlNode(grid));
            Assert.False(xml.ReleaseXmlNode(grid));
            // A released handle makes reads throw NullReferenceException, not the
            // ArgumentOutOfRangeException of a never-issued handle, while sets just return false.
            Assert.Throws<NullReferenceException>(() => xml.GetStringFromNode(grid, -1, -1, -1));
            Assert.False(xml.SetStringValueAtNode("x", grid, -1, -1, -1));
            Assert.Equal("Ship", xml.GetStringFromNode(name, -1, -1, -1));
            // The no-argument release drops every node handle, and numbering restarts at 0.
            Assert.True(xml.ReleaseXmlNode());
            Assert.False(xml.ReleaseXmlNode());
            Assert.Equal(0, xml.GetNode("/Root/Run"));
        }

        [Fact]
        public void NodeListHandleReadsCountsAndSetsValues()
        {
            XMLInterface xml = Loaded();
            // With both indexes at -1 the list holds Grid's two A children.
            int grid = xml.GetNodeList("/Root/Grid", -1, -1);
            Assert.Equal(2, xml.GetNumberOfChildrenInNodeList(grid));
            // Grandchildren of list item 1 are the two B elements under the second A.
            Assert.Equal(2, xml.GetNumberOfGrandchildrenInNodeList(grid, 1));
            Assert.Equal(3L, xml.GetLongFromNodeList(grid, 1, 0, -1));
            // The two indexes descend to Cube's first A and its first B, so the list holds the C
            // values 5 and 6.
            int cube = xml.GetNodeList("/Root/Cube", 0, 0);
            Assert.Equal(6.0, xml.GetDoubleFromNodeList(cube, 1, -1, -1));
            // A new handle to the children of list item 1, the B values 3 and 4.
            int second = xml.GetNewNodeListToChildrenOfNodeList(grid, 1);
            Assert.Equal(4, xml.GetIntegerFromNodeList(second, 1, -1, -1));
            int node = xml.GetNode("/Root/Cube");
            // Children of Cube's child 0 give the single B; item 0, child 1 is its second C, set
            // here to -2.
            int inner = xml.GetNewNodeListToChildrenOfNode(node, 0);
            Assert.True(xml.SetSByteValueAtNodeList(-2, inner, 0, 1, -1));
            Assert.Equal(-2, xml.GetIntegerFromXmlDocument("/Root/Cube", 0, 0, 1));
            // A node-list set needs at least the first index, so all -1 fails.
            Assert.False(xml.SetIntegerValueAtNodeList(1, grid, -1, -1, -1));
            Assert.True(xml.ReleaseXmlNodeList(grid));
            Assert.False(xml.ReleaseXmlNodeList(grid));
            Assert.Throws<NullReferenceException>(() => xml.GetNumberOfChildrenInNodeList(grid));
            Assert.False(xml.SetStringValueAtNodeList("x", grid, 0, -1, -1));
            // Releasing grid leaves the list derived from it readable.
            Assert.Equal("4", xml.GetStringFromNodeList(second, 1, -1, -1));
            Assert.True(xml.ReleaseXmlNodeList());
            // After the no-argument release, list numbering restarts at 0.
            Assert.Equal(0, xml.GetNodeList("/Root", -1, -1));
        }

        [Fact]
        public void NodeAndNodeListGettersThrowOnBadPatternOrUnknownHandle()
        {
            XMLInterface xml = Loaded();
            int node = xml.GetNode("/Root/Grid");
            int list = xml.GetNodeList("/Root/Grid", -1, -1);
            Assert.Throws<ArgumentException>(() => xml.GetStringFromNode(node, -1, 0, -1));
            // A handle never issued throws ArgumentOutOfRangeException, while a bad pattern throws
            // ArgumentException.
            Assert.Throws<ArgumentOutOfRangeException>(() => xml.GetStringFromNode(node + 1, -1, -1, -1));
            Assert.Throws<ArgumentException>(() => xml.GetStringFromNodeList(list, 0, -1, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => xml.GetStringFromNodeList(list + 1, 0, -1, -1));
            // Unlike the typed getters, GetNode and GetNodeList throw on a missing path or bad
            // pattern.
            Assert.Throws<ArgumentException>(() => xml.GetNode("/Root/Missing"));
            Assert.Throws<ArgumentException>(() => xml.GetNodeList("/Root/Grid", -1, 0));
        }

        [Fact]
        public void ExceptionLogIsRetrievedWholeAndByType()
        {
            XMLInterface xml = Loaded();
            // An empty log is null, not an empty string.
            Assert.Null(xml.RetrieveExceptionLog());
            xml.SetIntegerAtXmlDocument("/Root/Gone", 1, -1, -1, -1);
            xml.GetIntegerFromXmlDocument("/Root/Lost", -1, -1, -1);
            // The get is listed before the earlier set because entries are grouped by type, reads
            // first.
            Assert.Equal("/Root/Lost\n/Root/Gone\n", xml.RetrieveExceptionLog());
            Assert.Throws<ArgumentException>(() => xml.GetNode("/Root/Lost2"));
            // Asked by type, the log is an array, and the throwing GetNode still logged its path
            // under GetValue.
            Assert.Equal(new string[] { "/Root/Lost", "/Root/Lost2" }, xml.RetrieveExceptionLog("GetValue"));
            Assert.Equal(new string[] { "/Root/Gone" }, xml.RetrieveExceptionLog("SetValue"));
            // An unknown type yields an empty array, not null.
            Assert.Empty(xml.RetrieveExceptionLog("Other"));
            // PrintExceptionLog writes each entry of the type on its own console line.
            Assert.Equal("/Root/Gone\n", CaptureConsole(() => xml.PrintExceptionLog("SetValue")).Replace("\r\n", "\n"));
        }

        [Fact]
        public void MessagesAreLoggedUnderClientOrOwnKey()
        {
            XMLInterface xml = new XMLInterface("Rig7");
            string output = CaptureConsole(() =>
            {
                // One-argument forms use the client name given to the constructor as key;
                // two-argument forms use their first argument.
                xml.LogAsInfo("started");
                xml.LogAsWarning("Pump", "pressure high");
                xml.LogAsError("failed");
                // Debug messages go out as INFO with the DEBUGMSG debug type, while the others use
                // REALTIME.
                xml.LogAsDebug("Pump", "tick");
            });
            Assert.Equal(
                "INFO REALTIME [Rig7] started\n" +
                "WARNING REALTIME [Pump] pressure high\n" +
                "ERROR REALTIME [Rig7] failed\n" +
                "INFO DEBUGMSG [Pump] tick\n",
                output.Replace("\r\n", "\n"));
        }
    }
}
