namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Client object for interacting with external events on Play Games.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetch the specified event's data.
        /// </summary>
        /// <param name="eventId">The Event Id.</param>
        /// <param name="source">Data source.</param>
        /// <param name="callback">Callback to invoke when the event's data is
        /// available.  If the query fails, the status parameter will not be true
        /// and the data will be null.</param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Fetch all events data.
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="callback">Callback to handle the resulting events.  If the
        /// query fails, the status parameter will not be true
        /// and the data will be null.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Increments the specified event immediately by the number of steps specified.
        /// </summary>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment the event by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
