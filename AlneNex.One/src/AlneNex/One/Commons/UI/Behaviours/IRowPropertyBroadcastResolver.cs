namespace AlneNex.One.Commons.UI.Behaviours
{
    /// <summary>
    /// Provides row-level awareness to DataGrid behaviors.
    /// Implementations can gate whether a specific row's cell edit should be broadcast.
    /// </summary>
    public interface IRowPropertyBroadcastResolver
    {
        /// <summary>
        /// Attempts to apply a broadcast for the specified property on the given source item.
        /// </summary>
        /// <param name="source">The source item (row ViewModel) that owns the edited property.</param>
        /// <param name="propertyName">The edited/changed property name on the source item.</param>
        /// <returns>
        /// True if a broadcast was applied; otherwise, false.
        /// </returns>
        bool TryApplyBroadcast(object source, string propertyName);
    }
}
