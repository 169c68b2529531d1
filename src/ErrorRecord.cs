using System;
using System.Collections.Generic;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
    /// <summary>
    /// keeps track of all errors or warnings produced during conversion
    /// </summary>
    public sealed class ErrorRecord
    {       
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorRecord()
        {
            // Items keep insertion order, so NextItem hands them out oldest first.
            m_items = new List<ErrorRecordItem>();
            // Keyed by the formatted text of an item, so two items that print the same are stored
            // only once.
            messageCache = new Dictionary<string, bool >();
            // Reset leaves the enumerator before the first item; the first MoveNext then lands on
            // the oldest entry.
            m_enumerate = m_items.GetEnumerator();
            m_enumerate.Reset();
        }

        /// <summary>
        /// Queues up a new error record item
        /// </summary>
        /// <param name="item">the item</param>
        public void AddItem(ErrorRecordItem item)
        {
            // Null items and items whose text is already cached are dropped silently, so
            // NumberOfItems counts distinct messages.
            if ((item != null) && (!messageCache.ContainsKey(item.ToString())))
            {
                m_items.Add(item);
                messageCache.Add(item.ToString(), true);
                //this also invalidates the enumeration
                m_enumerate = m_items.GetEnumerator();
                // Adding restarts the read position, so the next NextItem call begins again at the
                // oldest item, including ones already returned.
                m_enumerate.Reset();
            }
          }

        /// <summary>
        /// Returns the next (oldest) error record item, and advances the internal enumeration to the next item.
        /// </summary>
        /// <returns>
        /// Next item. Non-null if an item was queued; if the queue was empty, 
        /// returns an empty item (length ==0).
        /// </returns>
        public ErrorRecordItem NextItem()  
        {
            // Once MoveNext returns false it keeps returning false until an item is added, so
            // every further call yields the empty item.
            if (m_enumerate.MoveNext())
            {
                return m_enumerate.Current;
             }

            //otherwise the queue is empty, return some default
             return new ErrorRecordItem("", ErrorSeverityType.eNothing, "", null);
        }

        /// <summary>
        /// property that returns the number of queued error record items.
        /// </summary>
        public int NumberOfItems
        {
            get
            {
                return (m_items.Count);
            }
        }
          

        private System.Collections.Generic.List<ErrorRecordItem> m_items;
        private System.Collections.Generic.Dictionary<string, bool> messageCache;
        private System.Collections.Generic.IEnumerator<ErrorRecordItem> m_enumerate;
    }
}
