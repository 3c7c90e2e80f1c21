// Stand-in for the message log server's client, which can't be had here, nor can its server.
// Instead of sending a message to the server, SendLog writes it to the console, one line a message.
using Quabetro.Elneto.MessageLogServer.CommonLibrary;
using System;
using System.Collections.Generic;

namespace Quabetro.Elneto.MessageLogServer.CommunicationInterface
{
    public class MGCCommunication
    {
        public static MGCCommunication Instance { get; } = new MGCCommunication();

        public void SendLog(string msg, List<string> keys, MLSMessageTypes type, DebugTypes debugType)
        {
            Console.WriteLine("{0} {1} [{2}] {3}", type, debugType, string.Join(", ", keys), msg);
        }
    }
}
