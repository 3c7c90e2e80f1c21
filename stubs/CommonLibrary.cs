// Stand-in for the message types of the message log server's common library, which can't be had
// here. Only the members that XMLInterface uses are held.
namespace Quabetro.Elneto.MessageLogServer.CommonLibrary
{
    public enum MLSMessageTypes
    {
        INFO,
        WARNING,
        ERROR
    }

    public enum DebugTypes
    {
        REALTIME,
        DEBUGMSG
    }
}
