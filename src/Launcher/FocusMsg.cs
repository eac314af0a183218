/*
 * Serializable message with no fields of its own; receivers tell it apart by its type and the
 * inherited Code.
 */
namespace Launcher
{
    [System.Serializable]
    public class FocusMsg : Msg
    {
    }
}
