/*
 * Payload classes and Prism events for search and replace requests, published through one shared
 * EventAggregator.
 */
using Microsoft.Practices.Prism.Events;

namespace SpecDesignerCommon
{
    public enum SearchDirection
    {
        Forward,
        Backward,
        All
    }

    /// <summary>
    /// A search request for one program.
    /// </summary>
    public class SearchKeywordEventArgs
    {
        /// <summary>
        /// Key and Keyword are fixed when the request is created; the other options can be set
        /// afterwards.
        /// </summary>
        public SearchKeywordEventArgs(PackageKey key, string keyword, bool isLoop)
        {
            this.Key = key;
            this.Keyword = keyword;
            this.IsLoop = isLoop;
        }

        public PackageKey Key { get; private set; }
        public string Keyword { get; private set; }
        /// <summary>
        /// Unset flags stay false and Direction stays Forward, the first enum value.
        /// </summary>
        public bool IsSearchFromCaret { get; set; }
        public SearchDirection Direction { get; set; }
        public bool IsLoop { get; set; }
        public bool IsRegExMode { get; set; }
    }

    /// <summary>
    /// What to search for and where.
    /// </summary>
    public class SearchResultInfo
    {
        public string Key { get; set; }
        public string Keyword { get; set; }
        public PackageKey ProgramKey { get; set; }
        public PackageType SourceType { get; set; }
        public SearchDirection Direction { get; set; }
    }

    /// <summary>
    /// A replace request: the search it applies to, the replacement and the line range.
    /// </summary>
    public class ReplaceResultInfo
    {
        public ReplaceResultInfo(SearchResultInfo searchInformation)
        {
            this.SearchInformation = searchInformation;
        }

        public SearchResultInfo SearchInformation { get; set; }
        public string ReplaceAs { get; set; }
        /// <summary>
        /// Both stay 0 unless set.
        /// </summary>
        public int startLine { get; set; }
        public int endLine { get; set; }
    }

    /// <summary>
    /// The application-wide event aggregator.
    /// </summary>
    public static class EventAggregatorManager
    {
        /// <summary>
        /// One static instance, created when the class is first used and shared by every publisher
        /// and subscriber that reads it.
        /// </summary>
        public static readonly EventAggregator Global = new EventAggregator();
    }
}

namespace SpecDesignerCommon.Events
{
    /// <summary>
    /// Subscribers receive the request object as the event payload.
    /// </summary>
    public class SearchFromCaret : CompositePresentationEvent<SearchKeywordEventArgs>
    {
    }

    public class ReplaceAllFromCaret : CompositePresentationEvent<ReplaceResultInfo>
    {
    }
}
