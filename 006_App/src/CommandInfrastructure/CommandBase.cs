namespace CommandInfrastructure
{
    /// <summary>
    /// The base of the part's external event handlers (TagDialogHandler, TagExportCommand): the same
    /// request wrapper as part 001's <see cref="Model.Segments.ExternalEventRequest{T}"/>, under the
    /// name this part's handlers derive from.
    /// </summary>
    public abstract class CommandBase<T> : Model.Segments.ExternalEventRequest<T>
    {
    }
}
