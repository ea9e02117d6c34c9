/*
 * Connects .NET handlers to a COM object's outgoing event interface through the standard
 * connection point mechanism. The constructor keeps the object as an IConnectionPointContainer,
 * and the first add_ call runs Init, which looks up the connection point for one fixed interface
 * ID and starts an empty helper list. Each add_ call wraps one handler in its own
 * IScanTesterXEvents_SinkHelper, advises it and stores the returned cookie. Each remove_ call
 * unadvises the first helper holding an equal handler and releases the connection point once the
 * list empties. Dispose unadvises whatever is left, and all add_, remove_ and Dispose calls hold
 * the monitor on this instance.
 */
namespace ScanTesterProj {
    using System;
    using System.Runtime.InteropServices;
    using ComTypes = System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    /// <summary>
    /// Supplies the add_/remove_ methods of IScanTesterXEvents_Event. Every event shares one
    /// connection point and one helper list, so the connection point lives exactly as long as at
    /// least one subscription of any kind is live.
    /// </summary>
    internal sealed class IScanTesterXEvents_EventProvider : IScanTesterXEvents_Event, IDisposable {
        
        /// <summary>
        /// Set once by the constructor and read only by Init, so it stays available for a fresh
        /// lookup after the connection point has been released and later re-created.
        /// </summary>
        private ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One sink helper per live subscription, for all events together. It is null until the
        /// first add_ call and again after the last remove_ call or Dispose.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null before the first subscription and again after the helper list empties or Dispose
        /// runs. The add_ methods test it to decide whether Init must run, and Dispose tests it to
        /// decide whether cleanup is needed. It is set and cleared together with
        /// m_aEventSinkHelpers, so whenever it is non-null the list exists too.
        /// </summary>
        private ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add_ methods, with the monitor already held and m_ConnectionPoint
        /// null. It takes no lock of its own, so calling it from anywhere else would let two
        /// lookups race.
        /// </summary>
        private void Init() {
            ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The interface ID comes from the Guid(byte[]) constructor, which requires exactly 16
            // bytes. FindConnectionPoint asks the container for the connection point of the
            // outgoing interface with this ID.
            System.Guid eventInterfaceId = new System.Guid(new byte[] {
                        217,
                        207,
                        140,
                        99,
                        139,
                        34,
                        50,
                        69,
                        173,
                        69,
                        178,
                        86,
                        41,
                        91,
                        61,
                        2});
            // If this lookup throws, neither field has been assigned yet. m_ConnectionPoint
            // therefore stays null, the exception leaves the calling add_ method, and the next
            // add_ call repeats the lookup.
            m_ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out tmpConnectionPoint);
            // The local out variable is copied only after the call returns, so the field is never
            // left partly set by a failed lookup.
            m_ConnectionPoint = tmpConnectionPoint;
            // A fresh, empty list starts here. Init only runs while the connection point is null,
            // and remove_ and Dispose clear both fields together, so no live helper can be lost by
            // this replacement.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Add/Remove functions for OnActivate
        /// </summary>
        public void add_OnActivate(IScanTesterXEvents_OnActivateEventHandler handler) {
            // The monitor on this instance guards the lazy Init, the Advise call and the list
            // update as one step, so two threads subscribing at once cannot both run Init or
            // interleave their list changes.
            System.Threading.Monitor.Enter(this);
            try {
                // Lazy setup: the COM lookup happens only when a subscription is first made, or
                // first made again after the last one was removed.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Every subscription gets its own helper object and its own COM connection, even
                // when other helpers are already advised for the same event.
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // Advise hands the helper to the COM object as an event sink and returns a cookie
                // that identifies this one connection. If Advise throws, the helper is never
                // stored, and the exception propagates after the finally block releases the
                // monitor.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is the only way to undo this connection later, since Unadvise takes
                // the cookie rather than the helper object.
                sinkHelper.m_dwCookie = cookie;
                // Only the OnActivate delegate field of this helper is set. Its other delegate
                // fields are left untouched, so a remove_ for a different event skips it by the
                // null check on its own field.
                sinkHelper.m_OnActivateDelegate = handler;
                // The helper is stored only after Advise succeeds, so every entry in the list
                // holds a cookie that was actually issued.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                // Exit runs in finally so that an exception from Init or Advise still releases the
                // monitor; otherwise every later add_, remove_ and Dispose call would block.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Finds the first helper whose OnActivate delegate equals the given handler, removes it
        /// from the list and unadvises it by its cookie. Delegate equality compares target and
        /// method, so a fresh delegate built from the same instance method matches one added
        /// earlier.
        /// </summary>
        public void remove_OnActivate(IScanTesterXEvents_OnActivateEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means there are no live subscriptions, whether before the first
                // add_, after the last remove_, or after Dispose. Removing then does nothing and
                // raises no error.
                if ((m_aEventSinkHelpers != null)) {
                    // The count is read before any removal. When a match is found at index i with
                    // count n, the list drops to n - 1 entries, and the loop stops at once through
                    // the break below, so the stale bound is never used past that point.
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // The null check skips helpers created for other events. A null handler
                        // never matches, because a helper whose field is null is skipped and
                        // Equals(null) on a non-null delegate is false.
                        if (((sinkHelper.m_OnActivateDelegate != null) 
                                    && sinkHelper.m_OnActivateDelegate.Equals(handler))) {
                            // The entry is taken out of the list before Unadvise. If Unadvise
                            // throws, the helper is already gone from the list and the exception
                            // leaves through the finally block.
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // eventSinkCount is the size before RemoveAt, so a value of 1
                                // means the list is now empty. Example: helpers [A for OnClick, B
                                // for OnActivate]; removing B's handler sees count 2, so the
                                // connection point is kept. Removing A afterwards sees count 1 and
                                // releases it.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Clearing both fields puts the provider back into its initial
                                // state, so the next add_ call runs Init and looks the connection
                                // point up again.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match, so a handler added twice stays
                            // subscribed once. The break also keeps the loop from reading past the
                            // shortened list.
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnClick
        /// </summary>
        public void add_OnClick(IScanTesterXEvents_OnClickEventHandler handler) {
            // Locks the same monitor as every other add_, remove_ and Dispose call, so OnClick
            // subscriptions are serialized with those for all other events.
            System.Threading.Monitor.Enter(this);
            try {
                // Also true when earlier subscriptions existed and were all removed, since the
                // last removal nulls this field.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Adding the same OnClick handler twice creates two helpers and two COM
                // connections. The handler is then called twice per event until it is removed
                // twice.
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // After Advise returns, this helper is live and can receive calls from the COM
                // side even before its delegate field is set on the next lines.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // A null handler is stored as given. The helper stays advised, but no
                // remove_OnClick call can match it because of the null check in the removal loop,
                // so it is released only by Dispose.
                sinkHelper.m_OnClickDelegate = handler;
                // ArrayList.Add keeps insertion order, so removal by scanning from index 0 finds
                // the oldest matching subscription first.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same search as the other remove_ methods but keyed on the OnClick delegate field.
        /// Helpers for other events are skipped, so a handler that was added as both OnClick and
        /// OnPaint keeps its OnPaint subscription.
        /// </summary>
        public void remove_OnClick(IScanTesterXEvents_OnClickEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // The list can be null here even though this provider once had OnClick
                // subscribers, because removing the last subscription of any event clears it.
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    // Linear scan in insertion order; with n helpers, a remove costs up to n
                    // comparisons.
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Matching uses Equals rather than reference identity, so any delegate
                        // equal to the one passed to add_OnClick is enough to remove it.
                        if (((sinkHelper.m_OnClickDelegate != null) 
                                    && sinkHelper.m_OnClickDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            // Unadvise uses the cookie stored by add_OnClick. Once this helper has
                            // been removed from the list, nothing else refers to that cookie.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Releasing the wrapper here drops this provider's reference to
                                // the connection point; the container reference in
                                // m_ConnectionPointContainer is kept for a later Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Without this break the loop would keep indexing with the old count
                            // and could read past the end of the list after RemoveAt.
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnCreate
        /// </summary>
        public void add_OnCreate(IScanTesterXEvents_OnCreateEventHandler handler) {
            // Subscribing to OnCreate follows the same steps as the other add_ methods: lazy Init,
            // a new helper, Advise, store the cookie and handler, then add to the shared list.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // The new helper is not yet in the list; if anything below throws, it is simply
                // dropped.
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // A cookie of zero is only the initial value of the local; the value actually
                // stored is whatever Advise writes back.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only m_OnCreateDelegate is set on this helper, which is how the removal loops
                // tell an OnCreate subscription apart from others.
                sinkHelper.m_OnCreateDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnCreate subscription equal to the handler. Trace: list [A OnPaint, B
        /// OnCreate h, C OnCreate h]; count 3, index 0 is skipped (null field), index 1 matches, B
        /// is removed and unadvised, and the loop stops; C stays live and the connection point is
        /// kept.
        /// </summary>
        public void remove_OnCreate(IScanTesterXEvents_OnCreateEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // With no subscriptions at all, this check is the only work done.
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // A handler that was never added finds no match, and the method returns
                        // without any change.
                        if (((sinkHelper.m_OnCreateDelegate != null) 
                                    && sinkHelper.m_OnCreateDelegate.Equals(handler))) {
                            // RemoveAt shifts later entries down by one, which is fine only
                            // because the loop ends right after this match.
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Reached only when this removal emptied the shared list,
                                // regardless of which events the earlier, already removed helpers
                                // served.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnDblClick
        /// </summary>
        public void add_OnDblClick(IScanTesterXEvents_OnDblClickEventHandler handler) {
            // The monitor is entered before the try, so the finally block runs only once the lock
            // is actually held.
            System.Threading.Monitor.Enter(this);
            try {
                // Init may throw from FindConnectionPoint; in that case no helper is created and
                // the exception leaves after the monitor is released.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Each OnDblClick subscription owns a distinct helper, which is what lets one
                // specific subscription be unadvised by its own cookie.
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // If Advise fails after Init succeeded, the connection point stays set while the
                // list may be empty; the next add_ call then reuses it without another lookup.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnDblClickDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Mirrors the other remove_ methods for the OnDblClick delegate field. Only one matching
        /// helper is removed per call.
        /// </summary>
        public void remove_OnDblClick(IScanTesterXEvents_OnDblClickEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    // The bound is the count read before the loop; the only removal inside the
                    // loop is followed by break.
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Delegates of other types sit in other fields of the helper, so an
                        // OnDblClick handler cannot accidentally remove a subscription to another
                        // event.
                        if (((sinkHelper.m_OnDblClickDelegate != null) 
                                    && sinkHelper.m_OnDblClickDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // After this release, m_ConnectionPoint is null, so a following
                                // add_OnDblClick takes the Init path again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnDestroy
        /// </summary>
        public void add_OnDestroy(IScanTesterXEvents_OnDestroyEventHandler handler) {
            // Serializes OnDestroy subscriptions with all other subscription changes and with
            // Dispose through the shared monitor.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Every helper in the list is the same type whatever event it serves; the delegate
                // field that is set is what marks it for OnDestroy.
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // The COM object receives the helper itself as the sink; the cookie written back
                // here is kept on that helper.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnDestroyDelegate = handler;
                // Adding to the shared list is what makes this subscription visible to both the
                // remove_ methods and Dispose.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Takes back one OnDestroy subscription equal to the handler; repeated calls remove
        /// further duplicates one at a time, oldest first.
        /// </summary>
        public void remove_OnDestroy(IScanTesterXEvents_OnDestroyEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    // Reading Count under the monitor gives a stable size, since every change to
                    // the list happens under the same lock.
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Helpers added by other add_ methods have a null OnDestroy field and are
                        // passed over.
                        if (((sinkHelper.m_OnDestroyDelegate != null) 
                                    && sinkHelper.m_OnDestroyDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Runs only when this was the last subscription of any kind, so
                                // the whole COM event connection is torn down.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnDeactivate
        /// </summary>
        public void add_OnDeactivate(IScanTesterXEvents_OnDeactivateEventHandler handler) {
            // Under the shared monitor, a concurrent remove_ of the last subscription cannot null
            // the connection point between the check below and Advise.
            System.Threading.Monitor.Enter(this);
            try {
                // The null test, rather than a test on the list, decides whether to run Init,
                // because both fields are always set or cleared together.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnDeactivate delegate is stored after Advise, so only this field on the
                // helper identifies the subscription for removal.
                sinkHelper.m_OnDeactivateDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same removal flow as for the other events, keyed on m_OnDeactivateDelegate; it returns
        /// quietly if nothing matches.
        /// </summary>
        public void remove_OnDeactivate(IScanTesterXEvents_OnDeactivateEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // A subscription added with a null handler has a null field here and can
                        // never be found by this check.
                        if (((sinkHelper.m_OnDeactivateDelegate != null) 
                                    && sinkHelper.m_OnDeactivateDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            // Unadvise ends the COM connection for this helper only; helpers for
                            // other events stay advised.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Release follows the unadvise of the last helper, so no
                                // connection remains advised on the connection point being
                                // dropped.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnKeyPress
        /// </summary>
        public void add_OnKeyPress(IScanTesterXEvents_OnKeyPressEventHandler handler) {
            // The OnKeyPress subscription follows the same lock, lazy Init, Advise and store
            // sequence as every add_ method here.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // A separate COM connection per subscription means the COM side calls each advised
                // helper on its own for every event it raises.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnKeyPressDelegate = handler;
                // Storing the helper in the list keeps it reachable from managed code for as long
                // as it is subscribed.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Finds and removes the first OnKeyPress subscription equal to the handler, releasing the
        /// connection point when the list becomes empty.
        /// </summary>
        public void remove_OnKeyPress(IScanTesterXEvents_OnKeyPressEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // No list means nothing to remove, including after Dispose.
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Both the null test and Equals are needed: calling Equals on a null field
                        // would throw.
                        if (((sinkHelper.m_OnKeyPressDelegate != null) 
                                    && sinkHelper.m_OnKeyPressDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // eventSinkCount == 1 means the list held only this matched
                                // helper, so the list is now empty.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnPaint
        /// </summary>
        public void add_OnPaint(IScanTesterXEvents_OnPaintEventHandler handler) {
            // Holding the monitor keeps the paint subscription's Init and list update atomic with
            // respect to other threads.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // Advise is given the helper directly; its cookie is recorded on the next line for
                // the matching remove_OnPaint call.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // m_OnPaintDelegate is the only delegate set on this helper, tying it to the
                // OnPaint removal loop.
                sinkHelper.m_OnPaintDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnPaint subscription. With two helpers holding equal paint handlers, the
        /// first call removes the older one and the second call removes the other and, if no other
        /// helpers remain, releases the connection point.
        /// </summary>
        public void remove_OnPaint(IScanTesterXEvents_OnPaintEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Matching is by delegate equality on the paint field alone.
                        if (((sinkHelper.m_OnPaintDelegate != null) 
                                    && sinkHelper.m_OnPaintDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Done after Unadvise so the connection point is still valid for
                                // the Unadvise call.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnDataUpdated
        /// </summary>
        public void add_OnDataUpdated(IScanTesterXEvents_OnDataUpdatedEventHandler handler) {
            // Data-update subscriptions go through the same monitor, so they cannot race with
            // subscriptions to other events.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // Each call creates a new COM connection for the data-update event.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only the OnDataUpdated field is set, leaving the helper invisible to other
                // events' removal loops.
                sinkHelper.m_OnDataUpdatedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the oldest OnDataUpdated subscription that equals the handler and stops; an
        /// unknown handler leaves everything as it was.
        /// </summary>
        public void remove_OnDataUpdated(IScanTesterXEvents_OnDataUpdatedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Handlers for other events sit in other fields and are skipped by the
                        // null check.
                        if (((sinkHelper.m_OnDataUpdatedDelegate != null) 
                                    && sinkHelper.m_OnDataUpdatedDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // The last subscription is gone, so the connection point is
                                // released and both fields are cleared for a later Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnProgressUpdated
        /// </summary>
        public void add_OnProgressUpdated(IScanTesterXEvents_OnProgressUpdatedEventHandler handler) {
            // Progress subscriptions share the lock, the connection point and the list with every
            // other event.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // The cookie from Advise belongs to this one progress subscription.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Setting only m_OnProgressUpdatedDelegate marks this helper for
                // remove_OnProgressUpdated.
                sinkHelper.m_OnProgressUpdatedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same removal logic as the other events, keyed on the progress field.
        /// </summary>
        public void remove_OnProgressUpdated(IScanTesterXEvents_OnProgressUpdatedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // A match needs a non-null field equal to the handler; a null handler
                        // argument therefore never removes anything.
                        if (((sinkHelper.m_OnProgressUpdatedDelegate != null) 
                                    && sinkHelper.m_OnProgressUpdatedDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Reached only when the count read before removal was 1, meaning
                                // no subscriptions of any event remain.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnNewStatus
        /// </summary>
        public void add_OnNewStatus(IScanTesterXEvents_OnNewStatusEventHandler handler) {
            // Status subscriptions take the shared monitor and may run Init if no subscription is
            // currently live.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // The connection is made before the delegate is stored; the helper is added to the
                // list only after Advise returns.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only the OnNewStatus delegate field is set here.
                sinkHelper.m_OnNewStatusDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnNewStatus subscription equal to the handler; later duplicates stay
        /// until removed by further calls.
        /// </summary>
        public void remove_OnNewStatus(IScanTesterXEvents_OnNewStatusEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Helpers for other events fail the null check and are not touched.
                        if (((sinkHelper.m_OnNewStatusDelegate != null) 
                                    && sinkHelper.m_OnNewStatusDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // The connection point is released only after the last
                                // subscription across all events has been unadvised.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnHelpURLUpdated
        /// </summary>
        public void add_OnHelpURLUpdated(IScanTesterXEvents_OnHelpURLUpdatedEventHandler handler) {
            // Help-URL subscriptions follow the shared sequence: lock, lazy Init, new helper,
            // Advise, record, add.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // If this throws, the helper is not added and the monitor is still released by the
                // finally block.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnHelpURLUpdated field is the one that marks this helper for its remove_
                // method.
                sinkHelper.m_OnHelpURLUpdatedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removal for OnHelpURLUpdated scans the shared list in insertion order and removes at
        /// most one entry.
        /// </summary>
        public void remove_OnHelpURLUpdated(IScanTesterXEvents_OnHelpURLUpdatedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Equality is tested only on the help-URL field of each helper.
                        if (((sinkHelper.m_OnHelpURLUpdatedDelegate != null) 
                                    && sinkHelper.m_OnHelpURLUpdatedDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Clearing after the last unadvise lets a later add_ start from a
                                // fresh FindConnectionPoint.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnFirmwareProgressUpdated
        /// </summary>
        public void add_OnFirmwareProgressUpdated(IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler handler) {
            // Firmware progress subscriptions use the same shared monitor as every other event.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // Every add call here produces its own COM connection, even for a handler that is
                // already subscribed.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only m_OnFirmwareProgressUpdatedDelegate is set on this helper.
                sinkHelper.m_OnFirmwareProgressUpdatedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one firmware progress subscription equal to the handler, or does nothing if none
        /// is found.
        /// </summary>
        public void remove_OnFirmwareProgressUpdated(IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Helpers for other events have a null firmware-progress field and are
                        // skipped.
                        if (((sinkHelper.m_OnFirmwareProgressUpdatedDelegate != null) 
                                    && sinkHelper.m_OnFirmwareProgressUpdatedDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // The last subscription of any event is gone, so the shared
                                // connection point is dropped.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnFirmwareLoaded
        /// </summary>
        public void add_OnFirmwareLoaded(IScanTesterXEvents_OnFirmwareLoadedEventHandler handler) {
            // Firmware-loaded subscriptions share the lock and the lazily created connection
            // point.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // The returned cookie is what remove_OnFirmwareLoaded will pass to Unadvise.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The handler is stored in the firmware-loaded field alone.
                sinkHelper.m_OnFirmwareLoadedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same one-match removal as the other events, keyed on m_OnFirmwareLoadedDelegate.
        /// </summary>
        public void remove_OnFirmwareLoaded(IScanTesterXEvents_OnFirmwareLoadedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Only helpers created by add_OnFirmwareLoaded can pass this check.
                        if (((sinkHelper.m_OnFirmwareLoadedDelegate != null) 
                                    && sinkHelper.m_OnFirmwareLoadedDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // Emptying the list by this removal releases the connection point
                                // and resets the provider.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Add/Remove functions for OnFirmwareSaved
        /// </summary>
        public void add_OnFirmwareSaved(IScanTesterXEvents_OnFirmwareSavedEventHandler handler) {
            // Firmware-saved subscriptions follow the same locked, lazy setup as the others.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                IScanTesterXEvents_SinkHelper sinkHelper = new IScanTesterXEvents_SinkHelper();
                int cookie = 0;
                // Advise connects this helper on its own, with its own cookie.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The firmware-saved field is the only one set on this helper.
                sinkHelper.m_OnFirmwareSavedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the oldest firmware-saved subscription equal to the handler and stops.
        /// </summary>
        public void remove_OnFirmwareSaved(IScanTesterXEvents_OnFirmwareSavedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Helpers for other events are passed over by the null check on this
                        // field.
                        if (((sinkHelper.m_OnFirmwareSavedDelegate != null) 
                                    && sinkHelper.m_OnFirmwareSavedDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(eventIndex);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // release connection point if no listeners left
                            if ((eventSinkCount == 1)) {
                                // This is the last live subscription, so the connection point is
                                // released and both shared fields are cleared.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // constructor
        public IScanTesterXEvents_EventProvider(object connectionPointContainerAsObject) {
            // The cast requires the object to implement IConnectionPointContainer and throws
            // InvalidCastException otherwise. A null argument is accepted here and only fails
            // later, when the first add_ call runs Init.
            m_ConnectionPointContainer = ((ComTypes.IConnectionPointContainer)(connectionPointContainerAsObject));
        }
        
        // Dispose
        public void Dispose() {
            // Unadvises every helper still advised and releases the connection point, as the
            // last remove_ call does; a later add_ call runs Init again.
            System.Threading.Monitor.Enter(this);
            // Takes the same monitor as the add_ and remove_ methods, so Dispose cannot run in the
            // middle of a subscription change.
            try {
                // A null connection point means no subscriptions are live, so Dispose on a fresh
                // or already disposed provider does nothing but suppress finalization.
                if ((m_ConnectionPoint != null)) {
                    // The list is non-null whenever the connection point is, since both are set in
                    // Init and cleared together.
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    int eventIndex = 0;
                    for (; (eventIndex < eventSinkCount); eventIndex = (eventIndex + 1)) {
                        IScanTesterXEvents_SinkHelper sinkHelper = ((IScanTesterXEvents_SinkHelper)(m_aEventSinkHelpers[eventIndex]));
                        // Helpers are unadvised in place without being removed from the list; the
                        // whole list is dropped afterwards.
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Every remaining connection has been unadvised before the connection point
                    // itself is released.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
            // Runs after the monitor is released and on every call, whether or not there was
            // anything to clean up.
            System.GC.SuppressFinalize(this);
        }
    }
}
