/*
 * Serializable base for launcher messages; Code tells the receiver which kind of message it is.
 */
namespace Launcher
{
    [System.Serializable]
    public class Msg
    {
        public MsgCode Code { get; set; }
    }
}
