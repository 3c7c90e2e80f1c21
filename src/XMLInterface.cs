/*
 * Builds, reads and edits one XML document held in m_XmlDocument. New XML is written through
 * m_XmlTextWriter into the m_StringBuilder buffer, and LoadXmlDocument later parses that buffer
 * into the document. Existing XML comes in through UpdateXMLDocumentFromXmlString instead. Values
 * are reached by an XPath plus up to three child positions, where -1 means the walk stops at that
 * depth. GetNode and GetNodeList cache nodes and node lists in two ArrayLists and return their
 * positions as integer handles, which the FromNode, AtNode, FromNodeList and AtNodeList families
 * take. Failed document-level lookups and sets record their paths in two logs, and the LogAs
 * methods forward messages under a client key.
 */
using Quabetro.Elneto.MessageLogServer.CommonLibrary;
using Quabetro.Elneto.MessageLogServer.CommunicationInterface;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace XMLWrapper
{
    /// <summary>
    /// Every public method except the LogAs overloads is virtual, so a subclass can replace any
    /// read, write or handle operation while keeping the shared fields below.
    /// </summary>
    public class XMLInterface : IXMLWrapper
    {
        /// <summary>
        /// Holds the paths whose lookup failed in GetNode, GetNodeList or the private
        /// document-level getter, in the order of failure; a path that fails twice is stored twice,
        /// and nothing shown ever clears it.
        /// </summary>
        protected ArrayList m_GetValueExceptionLog;
        /// <summary>
        /// Holds the paths whose write failed in SetValueAtXmlDocument. Failures through node or
        /// node-list handles only print to the console and never reach this list.
        /// </summary>
        protected ArrayList m_SetValueExceptionLog;
        /// <summary>
        /// Handle table for single nodes: the position of an entry is the handle returned by
        /// GetNode. A released entry is set to null so later positions do not shift.
        /// </summary>
        protected ArrayList m_XmlNodeArray;
        /// <summary>
        /// Handle table for node lists. GetNodeList and both GetNewNodeListTo methods append here,
        /// so their handles share one numbering.
        /// </summary>
        protected ArrayList m_XmlNodeListArray;
        /// <summary>
        /// The document that every getter, setter, GetNode and GetNodeList call works on. Its
        /// content is replaced as a whole by LoadXmlDocument or UpdateXMLDocumentFromXmlString.
        /// </summary>
        public XmlDocument m_XmlDocument;
        /// <summary>
        /// The build-mode writer. Its output collects in m_StringBuilder through m_StringWriter and
        /// does not reach m_XmlDocument until LoadXmlDocument parses it.
        /// </summary>
        protected XmlTextWriter m_XmlTextWriter;
        protected StringWriter m_StringWriter;
        /// <summary>
        /// The buffer behind the writer chain. No code shown clears it, so each LoadXmlDocument
        /// parses everything written since construction, not just the text written since the last
        /// load.
        /// </summary>
        protected StringBuilder m_StringBuilder;
        /// <summary>
        /// Keeps the last string handed to UpdateXMLDocumentFromXmlString; it starts as null.
        /// </summary>
        protected string m_XmlString;

        /// <summary>
        /// Key used by the one-argument LogAs overloads; the constructor overwrites this initial
        /// value with its argument.
        /// </summary>
        private string _client = "Telemetry";

        #region Constructors and Destructor
        /// <summary>
        /// Chains StringBuilder, StringWriter and XmlTextWriter so every Write call on the writer
        /// lands in the builder, then creates an empty document and empty handle tables and logs.
        /// Because the lists are created here, the later null checks on them only matter if a
        /// subclass sets a list to null.
        /// </summary>
        public XMLInterface(string client)
        {
            _client = client;

            m_XmlString = null;
            // m_XmlString is null at this point, and a StringBuilder built from a null string
            // starts empty.
            m_StringBuilder = new StringBuilder(m_XmlString);
            m_StringWriter = new StringWriter(m_StringBuilder);
            m_XmlTextWriter = new XmlTextWriter(m_StringWriter);
            m_XmlDocument = new XmlDocument();
            m_XmlNodeArray = new ArrayList();
            m_XmlNodeListArray = new ArrayList();

            m_GetValueExceptionLog = new ArrayList();
            m_SetValueExceptionLog = new ArrayList();
        }
        #endregion

        #region Xml string and Xml document creation
        /// <summary>
        /// Empty hook; calling it on this class leaves the document untouched, so a subclass has to
        /// override it to build anything.
        /// </summary>
        public virtual void CreateXMLDocument()
        {
            //Do nothing
        }

        /// <summary>
        /// Serializes m_XmlDocument, not the writer buffer, so text written through the Write
        /// methods only shows up here after LoadXmlDocument. A new StringWriter is used on each
        /// call, so repeated calls do not accumulate output.
        /// </summary>
        public virtual string GetXmlString()
        {
            StringWriter sw = new StringWriter();
            XmlWriter xw = new XmlTextWriter(sw);

            try
            {
                // WriteTo emits every child of the document, including an XML declaration if the
                // loaded text had one. Any failure is printed and then rethrown to the caller.
                m_XmlDocument.WriteTo(xw);
            }
            catch (Exception exe)
            {
                Console.WriteLine("Error retrieving Xmlstring. Exception {0}", exe);
                throw exe;
            }
            return sw.ToString();
        }

        /// <summary>
        /// Saves the document to FileName. Unlike GetXmlString, it turns any exception into a false
        /// result after printing it, so callers must check the return value.
        /// </summary>
        public virtual bool WriteXmlDocumentToFile(string FileName)
        {
            try
            {
                m_XmlDocument.Save(FileName);
            }
            catch (Exception exe)
            {
                Console.WriteLine("Writing XML Document to file failed. Exception {0}", exe);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the document's content with the parsed XmlString. The string is stored in
        /// m_XmlString before parsing, so it stays stored even when parsing fails and the exception
        /// is rethrown.
        /// </summary>
        public virtual void UpdateXMLDocumentFromXmlString(string XmlString)
        {
            m_XmlString = XmlString;
            try
            {
                m_XmlDocument.LoadXml(m_XmlString);
            }
            catch (Exception exe)
            {
                Console.WriteLine("LoadXml document failed. Xml string could be invalid. Exception {0}", exe);
                throw exe;
            }
        }

        /// <summary>
        /// Writes TagName with one A child per array element; the count comes from Value itself.
        /// For example, ["1","2"] gives
        /// &lt;TagName&gt;&lt;A&gt;1&lt;/A&gt;&lt;A&gt;2&lt;/A&gt;&lt;/TagName&gt;.
        /// </summary>
        public virtual void WriteOneDimensionElement(string TagName, string[] Value, uint Index1)
        {
            m_XmlTextWriter.WriteStartElement(TagName);
            foreach (string strTemp in Value)
            {
                m_XmlTextWriter.WriteElementString("A", strTemp);
            }
            m_XmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes an Index1 by Index2 grid as A rows of B cells. For example, Index1 2 and Index2 3
        /// give two A elements with three B each, six values in all. Both counts must be above zero
        /// or an ArgumentException is thrown, and counts larger than the array bounds throw when
        /// Value is indexed.
        /// </summary>
        public virtual void WriteTwoDimensionElement(string TagName, string[,] Value, uint Index1, uint Index2)
        {
            if ((Index1 > 0) && (Index2 > 0))
            {
                m_XmlTextWriter.WriteStartElement(TagName);
                for (uint x = 0; x < Index1; x++)
                {
                    m_XmlTextWriter.WriteStartElement("A");
                    for (uint y = 0; y < Index2; y++)
                    {
                        m_XmlTextWriter.WriteElementString("B", Value[x, y]);
                    }
                    m_XmlTextWriter.WriteEndElement();
                }
                m_XmlTextWriter.WriteEndElement();
            }
            else
            {
                Console.WriteLine("WriteTwoDimensionElement(): Invalid arguments");
                throw new ArgumentException("Invalid arguments");
            }
        }

        /// <summary>
        /// Nests the values three levels deep as A, B and C. For example, counts 1, 2 and 2 give
        /// one A holding two B, each with two C, so four values are written. All three counts must
        /// be above zero or the call throws ArgumentException.
        /// </summary>
        public virtual void WriteThreeDimensionElement(string TagName, string[, ,] Value, uint Index1, uint Index2, uint Index3)
        {
            if ((Index1 > 0) && (Index2 > 0) && (Index3 > 0))
            {
                m_XmlTextWriter.WriteStartElement(TagName);
                for (uint x = 0; x < Index1; x++)
                {
                    m_XmlTextWriter.WriteStartElement("A");
                    for (uint y = 0; y < Index2; y++)
                    {
                        m_XmlTextWriter.WriteStartElement("B");
                        for (uint z = 0; z < Index3; z++)
                        {
                            m_XmlTextWriter.WriteElementString("C", Value[x, y, z]);
                        }
                        m_XmlTextWriter.WriteEndElement();
                    }
                    m_XmlTextWriter.WriteEndElement();
                }
                m_XmlTextWriter.WriteEndElement();
            }
            else
            {
                Console.WriteLine("WriteTwoDimensionElement(): Invalid arguments");
                throw new ArgumentException("Invalid arguments");
            }
        }

        /// <summary>
        /// Repeats one Value at every leaf of a shape chosen by which counts are non-zero. Zero
        /// means that dimension is absent, and only leading dimensions may be present. For example,
        /// (2,3,0) writes two A elements with three B each, so six copies. A pattern such as
        /// (0,2,0) or (2,0,3) falls to the last branch and throws ArgumentException.
        /// </summary>
        public virtual void CreateDataElement(string TagName, string Value, uint Index1, uint Index2, uint Index3)
        {
            // With no dimensions at all, the element holds Value directly instead of wrapping it
            // in A children.
            if ((Index1 == 0) && (Index2 == 0) && (Index3 == 0))
            {
                m_XmlTextWriter.WriteElementString(TagName, Value);
            }
            else if ((Index1 != 0) && (Index2 == 0) && (Index3 == 0))
            {
                m_XmlTextWriter.WriteStartElement(TagName);
                for (uint i = 0; i < Index1; i++)
                {
                    m_XmlTextWriter.WriteElementString("A", Value);
                }
                m_XmlTextWriter.WriteEndElement();
            }
            else if ((Index1 != 0) && (Index2 != 0) && (Index3 == 0))
            {
                m_XmlTextWriter.WriteStartElement(TagName);
                for (uint i = 0; i < Index1; i++)
                {
                    m_XmlTextWriter.WriteStartElement("A");
                    for (uint j = 0; j < Index2; j++)
                    {
                        m_XmlTextWriter.WriteElementString("B", Value);
                    }
                    m_XmlTextWriter.WriteEndElement();
                }
                m_XmlTextWriter.WriteEndElement();
            }
            else if ((Index1 != 0) && (Index2 != 0) && (Index3 != 0))
            {
                m_XmlTextWriter.WriteStartElement(TagName);
                for (uint i = 0; i < Index1; i++)
                {
                    m_XmlTextWriter.WriteStartElement("A");
                    for (uint j = 0; j < Index2; j++)
                    {
                        m_XmlTextWriter.WriteStartElement("B");
                        for (uint k = 0; k < Index3; k++)
                        {
                            m_XmlTextWriter.WriteElementString("C", Value);
                        }
                        m_XmlTextWriter.WriteEndElement();
                    }
                    m_XmlTextWriter.WriteEndElement();
                }
                m_XmlTextWriter.WriteEndElement();
            }
            else
            {
                Console.WriteLine("CreateDataElements(): Invalid arguments");
                throw new ArgumentException("Invalid arguments");
            }
        }

        /// <summary>
        /// Writes sTagName with one A child per entry of sValues. An empty array still writes the
        /// wrapper element, with no children.
        /// </summary>
        public virtual void CreateDataElementFromArray(string sTagName, string[] sValues)
        {
            m_XmlTextWriter.WriteStartElement(sTagName);
            for (uint i = 0; i < sValues.Length; i++)
            {
                m_XmlTextWriter.WriteElementString("A", sValues[i]);
            }
            m_XmlTextWriter.WriteEndElement();
        }


        /// <summary>
        /// Emits the XML declaration. XmlTextWriter only accepts this before any other content, so
        /// it must be the first write after construction.
        /// </summary>
        public virtual void WriteStartDocument()
        {
            m_XmlTextWriter.WriteStartDocument();
        }

        /// <summary>
        /// Opens an element that later Write calls nest inside. Each call must be matched by
        /// WriteEndElement before LoadXmlDocument, or the buffered text is not well-formed.
        /// </summary>
        public virtual void WriteStartElement(string TagName)
        {
            m_XmlTextWriter.WriteStartElement(TagName);
        }

        public virtual void WriteEndElement()
        {
            m_XmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Moves the build-mode output into m_XmlDocument. The buffer must hold exactly one root
        /// element by now, or LoadXml throws; this method has no catch, so the exception reaches
        /// the caller.
        /// </summary>
        public virtual void LoadXmlDocument()
        {
            // Flush forces any text the writer still holds into the builder; without it the parse
            // below could see a truncated buffer.
            m_XmlTextWriter.Flush();
            // Replaces the document's content as a whole. Handles cached from the previous content
            // still point at the old nodes, so setters through them no longer change what
            // GetXmlString returns.
            m_XmlDocument.LoadXml(m_StringBuilder.ToString());
        }

        /// <summary>
        /// Writes &lt;TagName&gt;Value&lt;/TagName&gt;; the writer escapes markup characters in
        /// Value.
        /// </summary>
        public virtual void WriteSingleElementString(string TagName, string Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value);
        }

        /// <summary>
        /// The typed variants below all write Value.ToString() with the current culture, and the
        /// matching getters parse with Convert, which also uses the current culture. This lets a
        /// value written and read under the same culture come back unchanged.
        /// </summary>
        public virtual void WriteSingleElementInteger(string TagName, Int32 Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementUnsignedInteger(string TagName, UInt32 Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementShort(string TagName, Int16 Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementUnsignedShort(string TagName, UInt16 Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementLong(string TagName, Int64 Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementUnsignedLong(string TagName, UInt64 Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        /// <summary>
        /// Under a culture that uses a comma as decimal separator, 1.5f is written as "1,5";
        /// reading it under a culture that uses a dot would give a different number or a
        /// FormatException.
        /// </summary>
        public virtual void WriteSingleElementFloat(string TagName, float Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementDouble(string TagName, double Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        /// <summary>
        /// Writes "True" or "False", which Convert.ToBoolean in the getters parses back without
        /// regard to case.
        /// </summary>
        public virtual void WriteSingleElementBoolean(string TagName, bool Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        /// <summary>
        /// Writes the single character as the element text.
        /// </summary>
        public virtual void WriteSingleElementCharacter(string TagName, char Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());

        }

        public virtual void WriteSingleElementByte(string TagName, byte Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }

        public virtual void WriteSingleElementSByte(string TagName, sbyte Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());

        }

        public virtual void WriteSingleElementDecimal(string TagName, decimal Value)
        {
            m_XmlTextWriter.WriteElementString(TagName, Value.ToString());
        }
        #endregion

        #region Sql Server Methods
        /// <summary>
        /// Each database method below is an empty stub that always returns false, whatever
        /// arguments it gets.
        /// </summary>
        public virtual bool ConnectToDatabase(string ServerName)
        {
            //Currently do nothing
            return false;
        }

        public virtual bool ShutDownDatabase()
        {
            //Currently do nothing
            return false;
        }

        public virtual bool WriteToDatabase()
        {
            //Currently do nothing
            return false;
        }

        public virtual bool ReadFromDatabase()
        {
            //Currently do nothing
            return false;
        }

        /// <summary>
        /// Overload taking two arguments; like the others it ignores its input and returns false.
        /// </summary>
        public virtual bool ReadFromDatabase(string strWellName, UInt16 nRunNumber)
        {
            //Currently do nothing
            return false;
        }
        #endregion

        #region GetNode Methods

        /// <summary>
        /// Evaluates Path as XPath from the document root and caches the first match. If nothing
        /// matches, the ArgumentException below is raised. Both that exception and a syntax error
        /// in Path go through the same catch: the error is printed, Path is appended to the get
        /// log, and the exception is rethrown, so no handle is created.
        /// </summary>
        public virtual int GetNode(string Path)
        {
            XmlNode xmlNode;

            try
            {
                xmlNode = m_XmlDocument.SelectSingleNode(Path);
                if (xmlNode == null)
                {
                    throw new ArgumentException("Invalid path");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetNode(): Invalid path. Exception {0}", exe);
                if (m_GetValueExceptionLog == null)
                    m_GetValueExceptionLog = new ArrayList();
                m_GetValueExceptionLog.Add(Path);
                throw exe;
            }
            // Re-creates the table only if a subclass has set it to null; the constructor always
            // creates it.
            if (m_XmlNodeArray == null)
                m_XmlNodeArray = new ArrayList();
            // ArrayList.Add returns the position of the new entry, and that position is the handle
            // callers pass back as NodeIndex. The first node stored gets 0, the next 1, and so on.
            // Handles stay valid until ReleaseXmlNode() replaces the list or ReleaseXmlNode(int)
            // releases that one handle.
            return m_XmlNodeArray.Add(xmlNode);
        }

        /// <summary>
        /// Caches the child list at one of three depths below the node that Path selects. (-1,-1)
        /// gives its children, (i,-1) the children of its i-th child, and (i,j) the children of the
        /// j-th child of that. A path with no match or an index past the end leaves a null on which
        /// .ChildNodes throws NullReferenceException. Like the (-1,j) pattern, that error is logged
        /// under Path and rethrown.
        /// </summary>
        public virtual int GetNodeList(string Path, int Index1, int Index2)
        {
            XmlNodeList xmlNodeList;
            try
            {
                if ((Index1 == -1) && (Index2 == -1))
                {
                    // Positions count every child node, including text and comment nodes, so such
                    // nodes shift the element positions.
                    xmlNodeList = m_XmlDocument.SelectSingleNode(Path).ChildNodes;
                }
                else if ((Index1 != -1) && (Index2 == -1))
                {
                    xmlNodeList = m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).ChildNodes;
                }
                else if ((Index1 != -1) && (Index2 != -1))
                {
                    xmlNodeList = m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).ChildNodes.Item(Index2).ChildNodes;
                }
                else
                {
                    throw new ArgumentException("Invalid argument in method GetNodeList()");
                }
                
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetNodeList(): Exception {0}", exe);
                if (m_GetValueExceptionLog == null)
                    m_GetValueExceptionLog = new ArrayList();
                m_GetValueExceptionLog.Add(Path);
                throw exe;
            }
            if (m_XmlNodeListArray==null)
                m_XmlNodeListArray = new ArrayList();
            // Returns the position of the new entry as the node-list handle; the counting follows
            // the same scheme as GetNode's handles.
            return m_XmlNodeListArray.Add(xmlNodeList);
        }

        /// <summary>
        /// The entry is set to null rather than removed, so the other handles keep their
        /// positions. As with an unknown handle, the getters then throw and the setters return
        /// false.
        /// </summary>
        public virtual bool ReleaseXmlNode(int NodeIndex)
        {
            // The bounds and null checks make a second release of the same handle return false
            // instead of throwing.
            if ((NodeIndex < 0) || (NodeIndex >= m_XmlNodeArray.Count) || (m_XmlNodeArray[NodeIndex] == null))
                return false;
            m_XmlNodeArray[NodeIndex] = null;
            return true;
        }

        /// <summary>
        /// Same handling as ReleaseXmlNode(int), applied to the node-list table. Clearing the entry
        /// does not change the XmlNodeList or the document.
        /// </summary>
        public virtual bool ReleaseXmlNodeList(int NodeListIndex)
        {
            if ((NodeListIndex < 0) || (NodeListIndex >= m_XmlNodeListArray.Count) || (m_XmlNodeListArray[NodeListIndex] == null))
                return false;
            m_XmlNodeListArray[NodeListIndex] = null;
            return true;
        }

        /// <summary>
        /// Drops every node handle by replacing the table, so the next GetNode returns 0 again. A
        /// caller still holding an old number then reaches whatever new node took that position.
        /// The result is true whenever the table had entries, even if all of them had already been
        /// released to null.
        /// </summary>
        public virtual bool ReleaseXmlNode()
        {
            bool bResult = false;
            if (m_XmlNodeArray.Count > 0)
            {
                m_XmlNodeArray = new ArrayList();
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Same as ReleaseXmlNode() but for node-list handles. Lists made by the GetNewNodeListTo
        /// methods are dropped too, since they share this table.
        /// </summary>
        public virtual bool ReleaseXmlNodeList()
        {
            bool bResult = false;
            if (m_XmlNodeListArray.Count > 0)
            {
                m_XmlNodeListArray = new ArrayList();
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Takes item Index1 of an existing cached list and caches that item's children under a new
        /// handle, leaving the original handle in place. For example, on the children of
        /// &lt;R&gt;&lt;A&gt;&lt;B/&gt;&lt;B/&gt;&lt;/A&gt;&lt;/R&gt;, Index1 0 gives a two-entry
        /// list of the B elements. An unknown handle throws ArgumentOutOfRangeException, and a
        /// released handle or out-of-range Index1 throws NullReferenceException. Either way the
        /// error is rethrown without a get-log entry.
        /// </summary>
        public virtual int GetNewNodeListToChildrenOfNodeList(int NodeListIndex, int Index1)
        {
            XmlNodeList xmlNodeList;
            try
            {
                xmlNodeList = (XmlNodeList)m_XmlNodeListArray[NodeListIndex];
                // The local is reused: it first holds the cached list, then the new child list
                // that gets stored.
                xmlNodeList = xmlNodeList.Item(Index1).ChildNodes;
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetNewNodeListToChildNodesFromNodeList(): Exception {0}", exe);
                throw exe;
            }

            if (m_XmlNodeListArray == null)
                m_XmlNodeListArray = new ArrayList();
            return m_XmlNodeListArray.Add(xmlNodeList);
        }

        /// <summary>
        /// Caches the children of the Index1-th child of a cached node, which are grandchildren of
        /// that node, under a new node-list handle. Errors are printed and rethrown but, unlike
        /// path lookups, are not added to the get log.
        /// </summary>
        public virtual int GetNewNodeListToChildrenOfNode(int NodeIndex, int Index1)
        {
            XmlNodeList xmlNodeList;
            try
            {
                xmlNodeList =((XmlNode)m_XmlNodeArray[NodeIndex]).ChildNodes.Item(Index1).ChildNodes;
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetNewNodeListToChildrenOfNode(): Exception {0}", exe);
                throw exe;
            }
            if (m_XmlNodeListArray == null)
                m_XmlNodeListArray = new ArrayList();
            return m_XmlNodeListArray.Add(xmlNodeList);
        }

        /// <summary>
        /// Returns how many nodes the cached list holds. ChildNodes lists follow later changes to
        /// their parent, so the count can differ from the count when the handle was made.
        /// </summary>
        public virtual int GetNumberOfChildrenInNodeList(int NodeListIndex)
        {
            try
            {
                return ((XmlNodeList)m_XmlNodeListArray[NodeListIndex]).Count;
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetNumberOfChildrenInNodeList(): Invalid arguments. Exception {0}", exe);
                throw exe;
            }
        }

        /// <summary>
        /// Counts the children of item Index1 in the cached list. An out-of-range Index1 makes Item
        /// return null, so the call throws NullReferenceException, which is rethrown.
        /// </summary>
        public virtual int GetNumberOfGrandchildrenInNodeList(int NodeListIndex, int Index1)
        {
            try
            {
                return ((XmlNodeList)m_XmlNodeListArray[NodeListIndex]).Item(Index1).ChildNodes.Count;
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetNumberOfGrandchildrenInNodeList(): Invalid arguments. Exception {0}", exe);
                throw exe;
            }
        }
        #endregion

        #region GetValueFromXmlDocument Methods
        /// <summary>
        /// Reads InnerText at the node reached from Path through the same -1 index patterns used by
        /// the setters. InnerText joins all descendant text, so reading
        /// &lt;T&gt;&lt;A&gt;1&lt;/A&gt;&lt;A&gt;2&lt;/A&gt;&lt;/T&gt; with (-1,-1,-1) gives "12".
        /// Unlike the node and node-list readers, this method swallows every error: it records Path
        /// in the get log and returns null.
        /// </summary>
        private string GetValueFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            try
            {
                if ((Index1 == -1) && (Index2 == -1) && (Index3 == -1))
                {
                    return m_XmlDocument.SelectSingleNode(Path).InnerText;
                }
                else if ((Index1 != -1) && (Index2 == -1) && (Index3 == -1))
                {
                    return m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).InnerText;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 == -1))
                {
                    return m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).ChildNodes.Item(Index2).InnerText;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 != -1))
                {
                    return m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).ChildNodes.Item(Index2).ChildNodes.Item(Index3).InnerText;
                }
                else
                {
                    throw new ArgumentException("Invalid arguments");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetValueFromXmlDocument(): Exception {0}", exe);
                if (m_GetValueExceptionLog == null)
                    m_GetValueExceptionLog = new ArrayList();
                m_GetValueExceptionLog.Add(Path);
                // Returning null instead of rethrowing lets the typed getters below turn a missing
                // path into their default value.
                return null;
            }
        }

        /// <summary>
        /// Returns null when the lookup failed; the path is then in the get log.
        /// </summary>
        public virtual string GetStringFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            return GetValueFromXmlDocument(Path, Index1, Index2, Index3);
        }

        /// <summary>
        /// A null result from a failed lookup and empty text both give 0, so 0 alone cannot tell a
        /// missing path from a stored zero; the get log can. Text that is not a number, such as
        /// "abc", still throws FormatException, and "3000000000" throws OverflowException.
        /// </summary>
        public virtual Int32 GetIntegerFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt32(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// A negative text such as "-1" passes the empty check but makes Convert.ToUInt32 throw
        /// OverflowException.
        /// </summary>
        public virtual UInt32 GetUnsignedIntegerFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToUInt32(strTemp);
            }
            else
                return 0;
        }

        /// <summary>
        /// Text outside -32768 to 32767, such as "40000", throws OverflowException.
        /// </summary>
        public virtual Int16 GetShortFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToInt16(strTemp);
            }
            else
                return 0;
        }

        /// <summary>
        /// Accepts text from 0 to 65535; anything outside that range throws OverflowException.
        /// </summary>
        public virtual UInt16 GetUnsignedShortFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToUInt16(strTemp));
            }
            else
                return 0;
        }

        public virtual Int64 GetLongFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt64(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// A missing path or empty text gives 0, while a negative text throws OverflowException.
        /// </summary>
        public virtual UInt64 GetUnsignedLongFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToUInt64(strTemp);
            }
            else
                return 0;
        }

        /// <summary>
        /// Accepts "true" or "false" in any case; "1" or "yes" throws FormatException. A missing
        /// path or empty text gives false.
        /// </summary>
        public virtual bool GetBooleanFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToBoolean(strTemp);
            }
            else
                return false;
        }

        /// <summary>
        /// Accepts text from 0 to 255; for example, "256" throws OverflowException.
        /// </summary>
        public virtual byte GetByteFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToByte(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Accepts text from -128 to 127; anything outside throws OverflowException.
        /// </summary>
        public virtual sbyte GetSByteFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToSByte(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Parses with the current culture's number format, matching how SetFloatAtXmlDocument
        /// writes the value.
        /// </summary>
        public virtual float GetFloatFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToSingle(strTemp));
            }
            else
                return 0;
        }

        public virtual double GetDoubleFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToDouble(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Convert.ToChar requires text of exactly one character, so "ab" throws FormatException. A
        /// missing path or empty text gives the digit character '0', not '\0'.
        /// </summary>
        public virtual char GetCharacterFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToChar(strTemp);
            }
            else
                return '0';
        }

        /// <summary>
        /// Like the other numeric getters, a missing path or empty text gives 0.
        /// </summary>
        public virtual decimal GetDecimalFromXmlDocument(string Path, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromXmlDocument(Path, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToDecimal(strTemp);
            }
            return 0;
        }
        #endregion

        #region GetValueFromNode Methods
        /// <summary>
        /// Follows the same -1 index patterns as the document-level reader, but starts at a cached
        /// node. Every error is printed and rethrown instead of being logged:
        /// ArgumentOutOfRangeException for an unknown handle, NullReferenceException for a released
        /// handle or an index past the end, and ArgumentException for a pattern such as (-1,2,-1).
        /// </summary>
        private string GetValueFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            XmlNode xmlNode;
            string strReturn;
            try
            {
                // The cast of a released (null) entry succeeds; the failure only comes when a
                // member of the null node is used.
                xmlNode = (XmlNode)m_XmlNodeArray[NodeIndex];
                if ((Index1 != -1) && (Index2 != -1) && (Index3 != -1))
                {
                    strReturn = xmlNode.ChildNodes.Item(Index1).ChildNodes.Item(Index2).ChildNodes.Item(Index3).InnerText;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 == -1))
                {
                    strReturn = xmlNode.ChildNodes.Item(Index1).ChildNodes.Item(Index2).InnerText;
                }
                else if ((Index1 != -1) && (Index2 == -1) && (Index3 == -1))
                {
                    strReturn = xmlNode.ChildNodes.Item(Index1).InnerText;
                }
                else if ((Index1 == -1) && (Index2 == -1) && (Index3 == -1))
                {
                    strReturn = xmlNode.InnerText;
                }
                else
                {
                    throw new ArgumentException("Invalid argument");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetValueFromNode(): Exception {0}", exe);
                strReturn = null;
                throw exe;
            }
            return strReturn;
        }

        /// <summary>
        /// A failure throws instead of returning null, unlike GetStringFromXmlDocument.
        /// </summary>
        public virtual string GetStringFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            return GetValueFromNode(NodeIndex, Index1, Index2, Index3);
        }

        /// <summary>
        /// Because GetValueFromNode throws on bad handles and indices, the 0 result here only comes
        /// from empty text, never from a failed lookup.
        /// </summary>
        public virtual Int32 GetIntegerFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt32(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Empty text gives 0; a negative value throws OverflowException from the conversion.
        /// </summary>
        public virtual UInt32 GetUnsignedIntegerFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToUInt32(strTemp));
            }
            else
                return 0;
        }

        public virtual Int16 GetShortFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt16(strTemp));
            }
            else
                return 0;
        }

        public virtual UInt16 GetUnsignedShortFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToUInt16(strTemp));
            }
            else
                return 0;
        }

        public virtual Int64 GetLongFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt64(strTemp));
            }
            else
                return 0;
        }

        public virtual UInt64 GetUnsignedLongFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToUInt64(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Empty text gives false; any text other than true or false in some case throws
        /// FormatException.
        /// </summary>
        public virtual bool GetBooleanFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToBoolean(strTemp));
            }
            else
                return false;
        }

        public virtual byte GetByteFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToByte(strTemp));
            }
            else
                return 0;
        }

        public virtual sbyte GetSByteFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToSByte(strTemp));
            }
            else
                return 0;
        }

        public virtual float GetFloatFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToSingle(strTemp));
            }
            else
                return 0;
        }

        public virtual double GetDoubleFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToDouble(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Empty text gives the digit character '0'; text longer than one character throws
        /// FormatException.
        /// </summary>
        public virtual char GetCharacterFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToChar(strTemp);
            }
            else
                return '0';
        }

        /// <summary>
        /// Empty text gives 0; lookup errors are rethrown, as for the other node getters.
        /// </summary>
        public virtual decimal GetDecimalFromNode(int NodeIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNode(NodeIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToDecimal(strTemp);
            }
            else
                return 0;
        }
        #endregion

        #region GetValueFromNodeList Methods
        /// <summary>
        /// Item Index1 of the cached list is always read, so unlike the node reader there is no
        /// pattern that returns the whole list. An Index1 of -1 makes Item return null and the read
        /// throw NullReferenceException. The pattern (i,-1,k) throws ArgumentException. All errors
        /// are printed and rethrown without a log entry.
        /// </summary>
        private string GetValueFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            try
            {
                XmlNodeList xmlNodeList = (XmlNodeList)m_XmlNodeListArray[NodeListIndex];

                // Reaches two levels below item Index1: its Index2-th child, then that child's
                // Index3-th child.
                if ((Index2 != -1) && (Index3 != -1))
                {
                    return xmlNodeList.Item(Index1).ChildNodes.Item(Index2).ChildNodes.Item(Index3).InnerText;
                }
                else if ((Index2 != -1) && (Index3 == -1))
                {
                    return xmlNodeList.Item(Index1).ChildNodes.Item(Index2).InnerText;
                }
                else if ((Index2 == -1) && (Index3 == -1))
                {
                    return xmlNodeList.Item(Index1).InnerText;
                }
                else
                {
                    throw new ArgumentException("Invalid arguments");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("GetValueFromNodeList(): Exception {0}", exe);
                throw exe;
            }
        }

        /// <summary>
        /// Errors from the lookup are rethrown, so a failed read never returns a value here.
        /// </summary>
        public virtual string GetStringFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
        }

        /// <summary>
        /// As with the node getters, a bad handle or index throws, so 0 here means the text was
        /// empty.
        /// </summary>
        public virtual Int32 GetIntegerFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;

            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);

            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt32(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Empty text gives 0; negative text throws OverflowException.
        /// </summary>
        public virtual UInt32 GetUnsignedIntegerFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToUInt32(strTemp));
            }
            else
                return 0;
        }

        public virtual Int16 GetShortFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt16(strTemp));
            }
            else
                return 0;
        }

        public virtual UInt16 GetUnsignedShortFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToUInt16(strTemp));
            }
            else
                return 0;
        }

        public virtual Int64 GetLongFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToInt64(strTemp));
            }
            else
                return 0;
        }

        public virtual UInt64 GetUnsignedLongFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToUInt64(strTemp);
            }
            else
                return 0;
        }

        /// <summary>
        /// Empty text gives false; Convert.ToBoolean accepts only true or false in any case.
        /// </summary>
        public virtual bool GetBooleanFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToBoolean(strTemp);
            }
            else
                return false;
        }

        public virtual byte GetByteFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToByte(strTemp));
            }
            else
                return 0;
        }

        public virtual sbyte GetSByteFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToSByte(strTemp));
            }
            else
                return 0;
        }

        public virtual float GetFloatFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToSingle(strTemp));
            }
            else
                return 0;
        }

        public virtual double GetDoubleFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return (Convert.ToDouble(strTemp));
            }
            else
                return 0;
        }

        /// <summary>
        /// Differs from the other character getters: empty text gives a space character, and a null
        /// string gives '\0'. For example, &lt;A&gt;&lt;/A&gt; read through a list returns ' ',
        /// while &lt;A&gt;x&lt;/A&gt; returns 'x'.
        /// </summary>
        public virtual char GetCharacterFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if (strTemp != null)
            {
                if (strTemp != "")
                {
                    return Convert.ToChar(strTemp);
                }
                else return Convert.ToChar(" ");
            }
            else
                return '\0';
        }

        /// <summary>
        /// Empty text gives 0; text that is not a number throws FormatException.
        /// </summary>
        public virtual decimal GetDecimalFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3)
        {
            string strTemp = null;
            strTemp = GetValueFromNodeList(NodeListIndex, Index1, Index2, Index3);
            if ((strTemp != null) && (strTemp != ""))
            {
                return Convert.ToDecimal(strTemp);
            }
            else
                return 0;
        }
        #endregion

        #region SetValueAtXmlDocument Methods
        /// <summary>
        /// Sets InnerText on the node that Path and the -1 index pattern select. Setting InnerText
        /// on an element replaces all of its children with one text node. For example, setting "5"
        /// on &lt;T&gt;&lt;A&gt;1&lt;/A&gt;&lt;/T&gt; with (-1,-1,-1) gives &lt;T&gt;5&lt;/T&gt;
        /// and removes A. Any failure, including a path with no match, is printed, recorded in the
        /// set log under Path, and reported as false.
        /// </summary>
        private bool SetValueAtXmlDocument(string Path, string Value, int Index1, int Index2, int Index3)
        {
            try
            {
                if ((Index1 == -1) && (Index2 == -1) && (Index3 == -1))
                {
                    m_XmlDocument.SelectSingleNode(Path).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 == -1) && (Index3 == -1))
                {
                    m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 == -1))
                {
                    m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).ChildNodes.Item(Index2).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 != -1))
                {
                    m_XmlDocument.SelectSingleNode(Path).ChildNodes.Item(Index1).ChildNodes.Item(Index2).ChildNodes.Item(Index3).InnerText = Value;
                }
                else
                {
                    throw new ArgumentException("Invalid argument");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("SetValueAtXmlDocument(): Exception {0}", exe);
                if (m_SetValueExceptionLog == null)
                    m_SetValueExceptionLog = new ArrayList();
                m_SetValueExceptionLog.Add(Path);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The value is stored as given; the document escapes markup characters when it is
        /// serialized.
        /// </summary>
        public virtual bool SetStringAtXmlDocument(string Path, string Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value, Index1, Index2, Index3);
        }

        /// <summary>
        /// The typed setters below store Value.ToString() under the current culture, so the
        /// matching typed getters parse it back under the same culture.
        /// </summary>
        public virtual bool SetIntegerAtXmlDocument(string Path, Int32 Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedIntegerAtXmlDocument(string Path, UInt32 Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetShortAtXmlDocument(string Path, Int16 Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedShortAtXmlDocument(string Path, UInt16 Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetLongAtXmlDocument(string Path, Int64 Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedLongAtXmlDocument(string Path, UInt64 Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        /// <summary>
        /// Stores "True" or "False", which GetBooleanFromXmlDocument reads back.
        /// </summary>
        public virtual bool SetBooleanAtXmlDocument(string Path, bool Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetByteAtXmlDocument(string Path, byte Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetSByteAtXmlDocument(string Path, sbyte Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetFloatAtXmlDocument(string Path, float Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetDoubleAtXmlDocument(string Path, double Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        /// <summary>
        /// Stores the character as one-character text, which GetCharacterFromXmlDocument turns back
        /// into the same char.
        /// </summary>
        public virtual bool SetCharacterAtXmlDocument(string Path, char Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }

        public virtual bool SetDecimalAtXmlDocument(string Path, decimal Value, int Index1, int Index2, int Index3)
        {
            return SetValueAtXmlDocument(Path, Value.ToString(), Index1, Index2, Index3);
        }
        #endregion

        #region SetValueAtNode Methods
        /// <summary>
        /// Writes through a cached node handle. The change shows in m_XmlDocument only while the
        /// node still belongs to it, which stops after a reload. Errors such as an unknown or
        /// released handle, a bad index, or the pattern (-1,2,-1) give false, are printed, and are
        /// not added to the set log.
        /// </summary>
        private bool SetValueAtNode(string Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            try
            {
                XmlNode xmlNode = (XmlNode)m_XmlNodeArray[NodeIndex];
                // With no indices, the cached node's own children are replaced by the text.
                if ((Index1 == -1) && (Index2 == -1) && (Index3 == -1))
                {
                    xmlNode.InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 == -1) && (Index3 == -1))
                {
                    xmlNode.ChildNodes.Item(Index1).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 == -1))
                {
                    xmlNode.ChildNodes.Item(Index1).ChildNodes.Item(Index2).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 != -1))
                {
                    xmlNode.ChildNodes.Item(Index1).ChildNodes.Item(Index2).ChildNodes.Item(Index3).InnerText = Value;
                }
                else
                {
                    throw new ArgumentException("Invalid argument");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("SetValueAtNode(): Exception {0}", exe);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false on any error; the set log stays unchanged.
        /// </summary>
        public virtual bool SetStringValueAtNode(string Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value, NodeIndex, Index1, Index2, Index3);
        }

        /// <summary>
        /// Converts with the current culture before storing, as the document-level setters do.
        /// </summary>
        public virtual bool SetIntegerValueAtNode(Int32 Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedIntegerValueAtNode(UInt32 Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetShortValueAtNode(Int16 Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedShortValueAtNode(UInt16 Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetLongValueAtNode(Int64 Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedLongValueAtNode(UInt64 Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetBooleanValueAtNode(bool Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetByteValueAtNode(byte Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetSByteValueAtNode(sbyte Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetFloatValueAtNode(float Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetDoubleValueAtNode(double Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetCharacterValueAtNode(char Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }

        public virtual bool SetDecimalValueAtNode(decimal Value, int NodeIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNode(Value.ToString(), NodeIndex, Index1, Index2, Index3);
        }
        #endregion

        #region SetValueAtNodeList Methods
        /// <summary>
        /// Every pattern here requires Index1, so any call with Index1 of -1 falls to the last
        /// branch and returns false. The pattern (i,-1,k) also returns false, and a released or
        /// unknown handle fails in the same way. Errors are printed but not added to the set log.
        /// </summary>
        private bool SetValueAtNodeList(string Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            try
            {
                XmlNodeList xmlNodeList = (XmlNodeList)m_XmlNodeListArray[NodeListIndex];
                if ((Index1 != -1) && (Index2 == -1) && (Index3 == -1))
                {
                    xmlNodeList.Item(Index1).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 == -1))
                {
                    xmlNodeList.Item(Index1).ChildNodes.Item(Index2).InnerText = Value;
                }
                else if ((Index1 != -1) && (Index2 != -1) && (Index3 != -1))
                {
                    xmlNodeList.Item(Index1).ChildNodes.Item(Index2).ChildNodes.Item(Index3).InnerText = Value;
                }
                else
                {
                    throw new ArgumentException("Invalid argument");
                }
            }
            catch (Exception exe)
            {
                Console.WriteLine("SetValueAtNodeList(): Exception {0}", exe);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the text of item Index1 of the cached list, or of a node one or two levels below
        /// it.
        /// </summary>
        public virtual bool SetStringValueAtNodeList(string Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value, NodeListIndex, Index1, Index2, Index3);
        }

        /// <summary>
        /// Converts with the current culture before storing, as the other setters do.
        /// </summary>
        public virtual bool SetIntegerValueAtNodeList(Int32 Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedIntegerValueAtNodeList(UInt32 Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetShortValueAtNodeList(Int16 Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedShortValueAtNodeList(UInt16 Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetLongValueAtNodeList(Int64 Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetUnsignedLongValueAtNodeList(UInt64 Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetBooleanValueAtNodeList(bool Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetByteValueAtNodeList(byte Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetSByteValueAtNodeList(sbyte Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetFloatValueAtNodeList(float Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetDoubleValueAtNodeList(double Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        /// <summary>
        /// Stores the char as one-character text.
        /// </summary>
        public virtual bool SetCharacterValueAtNodeList(char Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }

        public virtual bool SetDecimalValueAtNodeList(decimal Value, int NodeListIndex, int Index1, int Index2, int Index3)
        {
            return SetValueAtNodeList(Value.ToString(), NodeListIndex, Index1, Index2, Index3);
        }
        #endregion

        #region ExceptionLog Methods
        /// <summary>
        /// Joins the get log and then the set log, each path followed by "\n". For example, a get
        /// log of "/a" and a set log of "/b" give "/a\n/b\n". The result stays null when both logs
        /// are empty, because concatenation only begins once a path exists. Nothing here clears
        /// either log.
        /// </summary>
        public virtual string RetrieveExceptionLog()
        {
            string strTemp = null;

            foreach (string Temp in m_GetValueExceptionLog)
            {
                strTemp = strTemp + Temp + "\n";
            }
            foreach (string Temp in m_SetValueExceptionLog)
            {
                strTemp = strTemp + Temp + "\n";
            }
            return strTemp;
        }

        /// <summary>
        /// "GetValue" gives the get log and "SetValue" the set log; any other selector gives an
        /// empty array.
        /// </summary>
        public virtual string[] RetrieveExceptionLog(string ExceptionType)
        {
            // The selector is compared with ==, which is case-sensitive, so "getvalue" gets the
            // empty array. ToArray builds a new array, so changing the result does not change the
            // log.
            if (ExceptionType == "GetValue")
                return (string[])m_GetValueExceptionLog.ToArray(typeof(string));
            else if (ExceptionType == "SetValue")
                return (string[])m_SetValueExceptionLog.ToArray(typeof(string));
            return new string[0];
        }

        /// <summary>
        /// Prints one path per line to the console; an unknown selector prints nothing.
        /// </summary>
        public virtual void PrintExceptionLog(string ExceptionType)
        {
            foreach (string Temp in RetrieveExceptionLog(ExceptionType))
                Console.WriteLine(Temp);
        }
        #endregion

        /// <summary>
        /// Uses the key given to the constructor as the single major key.
        /// </summary>
        public void LogAsInfo(string msg)
        {
            LogAsInfo(_client, msg);
        }

        /// <summary>
        /// Wraps the key in a one-entry list and sends the message with MLSMessageTypes.INFO and
        /// DebugTypes.REALTIME.
        /// </summary>
        public void LogAsInfo(string majorKey, string msg)
        {
            MGCCommunication.Instance.SendLog(msg, new System.Collections.Generic.List<string>() { majorKey }, MLSMessageTypes.INFO, DebugTypes.REALTIME);
        }

        /// <summary>
        /// Same as LogAsInfo(string) but at warning level, still under the constructor's key.
        /// </summary>
        public void LogAsWarning(string msg)
        {
            LogAsWarning(_client, msg);
        }

        /// <summary>
        /// Same call shape as LogAsInfo, with MLSMessageTypes.WARNING.
        /// </summary>
        public void LogAsWarning(string majorKey, string msg)
        {
            MGCCommunication.Instance.SendLog(msg, new System.Collections.Generic.List<string>() { majorKey }, MLSMessageTypes.WARNING, DebugTypes.REALTIME);
        }

        /// <summary>
        /// Sends under the constructor's key at error level.
        /// </summary>
        public void LogAsError(string msg)
        {
            LogAsError(_client, msg);
        }

        /// <summary>
        /// Same call shape as LogAsInfo, with MLSMessageTypes.ERROR.
        /// </summary>
        public void LogAsError(string majorKey, string msg)
        {
            MGCCommunication.Instance.SendLog(msg, new System.Collections.Generic.List<string>() { majorKey }, MLSMessageTypes.ERROR, DebugTypes.REALTIME);
        }

        /// <summary>
        /// Sends under the constructor's key as a debug message.
        /// </summary>
        public void LogAsDebug(string msg)
        {
            LogAsDebug(_client, msg);
        }

        /// <summary>
        /// Uses the same INFO message type as LogAsInfo; only DebugTypes.DEBUGMSG in place of
        /// REALTIME sets a debug message apart from an info message.
        /// </summary>
        public void LogAsDebug(string majorKey, string msg)
        {
            MGCCommunication.Instance.SendLog(msg, new System.Collections.Generic.List<string>() { majorKey }, MLSMessageTypes.INFO, DebugTypes.DEBUGMSG);
        }
    }
}
