namespace Telsavex.Core.UiActions
{
    /// <summary>
    /// What a view model tells its view: an event and the data that goes with it.
    /// </summary>
    public record UiSignal<TEvent, TPayload>(TEvent Event, TPayload Payload);

    public enum LoginEvents
    {
        IdEmpty,
        PasswordEmpty,
        LoginSucced,
        Unauthorized,
        Exception
    }
}
