/*
 * Declares one interface whose members cover building an XML document through sequential write
 * calls, moving it to and from strings, files and a database, and reading or setting values of
 * fourteen built-in types. Values are addressed three ways: by a path string, by an int node
 * handle such as GetNode returns, or by an int list handle such as GetNodeList returns, each
 * followed by three int indices. Callers hold ints rather than node objects, and Release members
 * take those same ints. Any implementing class must supply every member, including each overload.
 */
using System;

namespace XMLWrapper
{
    /// <summary>
    /// Only System is imported, and every document, node and list crosses this contract as a string
    /// or an int, so callers need no reference to any XML library type.
    /// </summary>
    public interface IXMLWrapper
    {
        // Base functions
        void UpdateXMLDocumentFromXmlString(string XmlString);
        void CreateXMLDocument();
        string GetXmlString();
        /// <summary>
        /// Returns a bool, unlike the void document members above it, so callers can check the
        /// outcome of writing to the named file.
        /// </summary>
        bool WriteXmlDocumentToFile(string FileName);
        // Write a single Element section

        void WriteStartDocument();
        void WriteStartElement(string TagName);
        /// <summary>
        /// WriteEndElement takes no tag name and none of these return anything, so which element it
        /// closes can only follow from the order of earlier WriteStartElement calls.
        /// </summary>
        void WriteEndElement();
        /// <summary>
        /// Each of the fourteen writers has its own name instead of sharing an overload, so passing
        /// a char or a byte reaches its own writer rather than binding to an int version through
        /// implicit conversion.
        /// </summary>
        void WriteSingleElementString(string TagName, string Value);
        void WriteSingleElementInteger(string TagName, int Value);
        void WriteSingleElementUnsignedInteger(string TagName, uint Value);
        void WriteSingleElementShort(string TagName, short Value);
        void WriteSingleElementUnsignedShort(string TagName, ushort Value);
        void WriteSingleElementLong(string TagName, long Value);
        /// <summary>
        /// UInt64 is the System name for ulong, so this takes the same type that the unsigned long
        /// getters return.
        /// </summary>
        void WriteSingleElementUnsignedLong(string TagName, UInt64 Value);
        void WriteSingleElementFloat(string TagName, float Value);
        void WriteSingleElementDouble(string TagName, double Value);
        void WriteSingleElementBoolean(string TagName, bool Value);
        void WriteSingleElementCharacter(string TagName, char Value);
        void WriteSingleElementByte(string TagName, byte Value);
        void WriteSingleElementSByte(string TagName, sbyte Value);
        void WriteSingleElementDecimal(string TagName, decimal Value);
        /// <summary>
        /// Array writers take string arrays only, with unsigned indices, so a negative position
        /// cannot be passed; the index count matches the array rank, for example Index1 and Index2
        /// for the string[,] in the next member.
        /// </summary>
        void WriteOneDimensionElement(string TagName, string[] Value, uint Index1);
        void WriteTwoDimensionElement(string TagName, string[,] Value, uint Index1, uint Index2);
        void WriteThreeDimensionElement(string TagName, string[,,] Value, uint Index1, uint Index2, uint Index3);

        // Write to/Read From File Section
        void LoadXmlDocument();
        /// <summary>
        /// Database members report through bool; only ConnectToDatabase takes a server name, and
        /// the parameterless reads and writes name no target in their signatures.
        /// </summary>
        bool ConnectToDatabase(string ServerName);
        bool ShutDownDatabase();
        bool ReadFromDatabase();
        /// <summary>
        /// This overload narrows the read by a string and a ushort, so nRunNumber spans 0 to 65535.
        /// </summary>
        bool ReadFromDatabase(string strWellName, ushort nRunNumber);
        bool WriteToDatabase();
        // Advanced Read Function Section
        int GetNode(string Path);
        int GetNodeList(string Path, int Index1, int Index2);
        /// <summary>
        /// Release members exist with and without an index; the parameterless forms give no way to
        /// pick among several held handles.
        /// </summary>
        bool ReleaseXmlNode();
        bool ReleaseXmlNodeList();
        bool ReleaseXmlNode(int NodeIndex);
        bool ReleaseXmlNodeList(int NodeListIndex);
        /// <summary>
        /// Both take one handle and return another int, so list handles can be chained downward,
        /// each result again being a NodeListIndex-shaped int.
        /// </summary>
        int GetNewNodeListToChildrenOfNode(int NodeIndex, int Index1);
        int GetNewNodeListToChildrenOfNodeList(int NodeListIndex, int Index1);
        /// <summary>
        /// Returns a count as int; the grandchildren variant also takes Index1 to select which
        /// child's children are counted.
        /// </summary>
        int GetNumberOfChildrenInNodeList(int NodeListIndex);
        int GetNumberOfGrandchildrenInNodeList(int NodeListIndex, int Index1);
        /// <summary>
        /// Getters return the value itself with no bool or out parameter, so a missing path or bad
        /// conversion cannot be reported through the return value, whereas the setters below return
        /// bool.
        /// </summary>
        string GetStringFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        int GetIntegerFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        uint GetUnsignedIntegerFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        short GetShortFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        ushort GetUnsignedShortFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        long GetLongFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        UInt64 GetUnsignedLongFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        bool GetBooleanFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        byte GetByteFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        sbyte GetSByteFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        float GetFloatFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        double GetDoubleFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        char GetCharacterFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        decimal GetDecimalFromXmlDocument(string Path, int Index1, int Index2, int Index3);
        /// <summary>
        /// The same fourteen types, addressed from a node handle instead of a path, with the same
        /// three int indices.
        /// </summary>
        string GetStringFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        int GetIntegerFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        uint GetUnsignedIntegerFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        short GetShortFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        ushort GetUnsignedShortFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        long GetLongFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        UInt64 GetUnsignedLongFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        bool GetBooleanFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        byte GetByteFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        sbyte GetSByteFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        float GetFloatFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        double GetDoubleFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        char GetCharacterFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        decimal GetDecimalFromNode(int NodeIndex, int Index1, int Index2, int Index3);
        /// <summary>
        /// The same fourteen types again, addressed from a list handle; the handle and all three
        /// indices are signed ints, unlike the uint indices of the array writers.
        /// </summary>
        string GetStringFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        int GetIntegerFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        uint GetUnsignedIntegerFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        short GetShortFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        ushort GetUnsignedShortFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        long GetLongFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        UInt64 GetUnsignedLongFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        bool GetBooleanFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        byte GetByteFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        sbyte GetSByteFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        float GetFloatFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        double GetDoubleFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        char GetCharacterFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        decimal GetDecimalFromNodeList(int NodeListIndex, int Index1, int Index2, int Index3);
        /// <summary>
        /// Path setters take Path first and Value second, then three indices, and return bool so a
        /// failed set can be detected.
        /// </summary>
        bool SetStringAtXmlDocument(string Path, string Value, int Index1, int Index2, int Index3);
        bool SetIntegerAtXmlDocument(string Path, int Value, int Index1, int Index2, int Index3);
        bool SetUnsignedIntegerAtXmlDocument(string Path, UInt32 Value, int Index1, int Index2, int Index3);
        bool SetShortAtXmlDocument(string Path, short Value, int Index1, int Index2, int Index3);
        bool SetUnsignedShortAtXmlDocument(string Path, ushort Value, int Index1, int Index2, int Index3);
        bool SetLongAtXmlDocument(string Path, long Value, int Index1, int Index2, int Index3);
        bool SetUnsignedLongAtXmlDocument(string Path, UInt64 Value, int Index1, int Index2, int Index3);
        bool SetBooleanAtXmlDocument(string Path, bool Value, int Index1, int Index2, int Index3);
        bool SetByteAtXmlDocument(string Path, byte Value, int Index1, int Index2, int Index3);
        bool SetSByteAtXmlDocument(string Path, sbyte Value, int Index1, int Index2, int Index3);
        bool SetFloatAtXmlDocument(string Path, float Value, int Index1, int Index2, int Index3);
        bool SetDoubleAtXmlDocument(string Path, double Value, int Index1, int Index2, int Index3);
        bool SetCharacterAtXmlDocument(string Path, char Value, int Index1, int Index2, int Index3);
        bool SetDecimalAtXmlDocument(string Path, decimal Value, int Index1, int Index2, int Index3);
        /// <summary>
        /// Parameter order differs from the path setters: Value comes first and the handle second,
        /// so swapping an int Value and NodeIndex in SetIntegerValueAtNode still compiles.
        /// </summary>
        bool SetStringValueAtNode(string Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetIntegerValueAtNode(int Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetUnsignedIntegerValueAtNode(UInt32 Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetShortValueAtNode(short Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetUnsignedShortValueAtNode(ushort Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetLongValueAtNode(long Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetUnsignedLongValueAtNode(UInt64 Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetBooleanValueAtNode(bool Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetByteValueAtNode(byte Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetSByteValueAtNode(sbyte Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetFloatValueAtNode(float Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetDoubleValueAtNode(double Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetCharacterValueAtNode(char Value, int NodeIndex, int Index1, int Index2, int Index3);
        bool SetDecimalValueAtNode(decimal Value, int NodeIndex, int Index1, int Index2, int Index3);
        /// <summary>
        /// List setters follow the node setter order, Value then NodeListIndex, and share the same
        /// int-swap risk for SetIntegerValueAtNodeList.
        /// </summary>
        bool SetStringValueAtNodeList(string Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetIntegerValueAtNodeList(int Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetUnsignedIntegerValueAtNodeList(UInt32 Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetShortValueAtNodeList(short Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetUnsignedShortValueAtNodeList(ushort Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetLongValueAtNodeList(long Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetUnsignedLongValueAtNodeList(UInt64 Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetBooleanValueAtNodeList(bool Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetByteValueAtNodeList(byte Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetSByteValueAtNodeList(sbyte Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetFloatValueAtNodeList(float Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetDoubleValueAtNodeList(double Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetCharacterValueAtNodeList(char Value, int NodeListIndex, int Index1, int Index2, int Index3);
        bool SetDecimalValueAtNodeList(decimal Value, int NodeListIndex, int Index1, int Index2, int Index3);

        // Exception log functions
        string[] RetrieveExceptionLog(string ExceptionType);
        string RetrieveExceptionLog();
        /// <summary>
        /// Takes the same string filter as RetrieveExceptionLog but returns nothing.
        /// </summary>
        void PrintExceptionLog(string ExceptionType);

    }
}
