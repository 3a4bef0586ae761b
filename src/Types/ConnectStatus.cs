/*
 * Names the connection states reported through IStatus and shown as text in the toolbar.
 */
namespace OnlineLog.Types
{
    public enum ConnectStatus
    {
        UserStop,
        Error,
        NonAuth,
        UserConnecting,
        Connected
    }
}
