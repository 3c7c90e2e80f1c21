/*
 * Builds a small Well document through the writer calls and loads it. It then reads and rewrites
 * Run by path, and reads and rewrites the second depth through a node handle. Finally it prints
 * the resulting XML and logs one info message.
 */
using System;
using XMLWrapper;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            XMLInterface xml = new XMLInterface("Example");

            xml.WriteStartDocument();
            xml.WriteStartElement("Well");
            xml.WriteSingleElementString("Name", "North-7");
            xml.WriteSingleElementInteger("Run", 3);
            xml.CreateDataElementFromArray("Depths", new string[] { "100.5", "200.25" });
            xml.WriteEndElement();
            xml.LoadXmlDocument();

            Console.WriteLine("Run: {0}", xml.GetIntegerFromXmlDocument("/Well/Run", -1, -1, -1));
            xml.SetIntegerAtXmlDocument("/Well/Run", 4, -1, -1, -1);

            // Index 1 picks the second child of Depths, so the read gives 200.25 and the set
            // replaces it with 300.
            int depths = xml.GetNode("/Well/Depths");
            Console.WriteLine("Second depth: {0}", xml.GetDoubleFromNode(depths, 1, -1, -1));
            xml.SetStringValueAtNode("300", depths, 1, -1, -1);

            Console.WriteLine(xml.GetXmlString());
            xml.LogAsInfo("Example document written");
        }
    }
}
