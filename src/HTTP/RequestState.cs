/*
 * Three request states plus a parameterless delegate for content-change notifications.
 */
namespace HTTP
{
    public delegate void ContentsChangedDelegate();

    public enum RequestState
    {
        Waiting,
        Reading,
        Done,
    };
}
