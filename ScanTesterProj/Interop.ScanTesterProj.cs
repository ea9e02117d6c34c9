/*
 * Forwards each callback of the IScanTesterXEvents interface to a delegate kept in a matching
 * public field, so managed code can react to events raised through that interface. Code holding
 * the helper assigns or combines delegates into the m_On...Delegate fields. When the event source
 * calls a method such as OnProgressUpdated, that method reads its field once and invokes the
 * delegate with the same arguments. A field left null makes its event do nothing. The events share
 * no state beyond these fields, and they can be called in any order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace ScanTesterProj
{
    /// <summary>
    /// FHidden hides the type in type library browsers. ClassInterfaceType.None stops a class
    /// interface from being generated, so COM reaches this object only through IScanTesterXEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IScanTesterXEvents_SinkHelper : IScanTesterXEvents
    {
        /// <summary>
        /// Each delegate field may hold one handler or a multicast chain. The matching method below
        /// invokes whatever the field holds at the moment of the call.
        /// </summary>
        public IScanTesterXEvents_OnActivateEventHandler m_OnActivateDelegate;

        public IScanTesterXEvents_OnClickEventHandler m_OnClickDelegate;

        public IScanTesterXEvents_OnCreateEventHandler m_OnCreateDelegate;

        public IScanTesterXEvents_OnDblClickEventHandler m_OnDblClickDelegate;

        public IScanTesterXEvents_OnDestroyEventHandler m_OnDestroyDelegate;

        public IScanTesterXEvents_OnDeactivateEventHandler m_OnDeactivateDelegate;

        public IScanTesterXEvents_OnKeyPressEventHandler m_OnKeyPressDelegate;

        public IScanTesterXEvents_OnPaintEventHandler m_OnPaintDelegate;

        public IScanTesterXEvents_OnDataUpdatedEventHandler m_OnDataUpdatedDelegate;

        public IScanTesterXEvents_OnProgressUpdatedEventHandler m_OnProgressUpdatedDelegate;

        public IScanTesterXEvents_OnNewStatusEventHandler m_OnNewStatusDelegate;

        public IScanTesterXEvents_OnHelpURLUpdatedEventHandler m_OnHelpURLUpdatedDelegate;

        public IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler m_OnFirmwareProgressUpdatedDelegate;

        public IScanTesterXEvents_OnFirmwareLoadedEventHandler m_OnFirmwareLoadedDelegate;

        public IScanTesterXEvents_OnFirmwareSavedEventHandler m_OnFirmwareSavedDelegate;

        /// <summary>
        /// The class itself only sets this int to zero in the constructor; any other value is
        /// stored by code holding the instance.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Only code in this assembly can create the helper. Every field starts as zero or null, so
        /// no event does anything until a delegate is assigned.
        /// </summary>
        internal IScanTesterXEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnActivateDelegate = null;
            m_OnClickDelegate = null;
            m_OnCreateDelegate = null;
            m_OnDblClickDelegate = null;
            m_OnDestroyDelegate = null;
            m_OnDeactivateDelegate = null;
            m_OnKeyPressDelegate = null;
            m_OnPaintDelegate = null;
            m_OnDataUpdatedDelegate = null;
            m_OnProgressUpdatedDelegate = null;
            m_OnNewStatusDelegate = null;
            m_OnHelpURLUpdatedDelegate = null;
            m_OnFirmwareProgressUpdatedDelegate = null;
            m_OnFirmwareLoadedDelegate = null;
            m_OnFirmwareSavedDelegate = null;
        }

        public void OnActivate()
        {
            // The field is copied into a local once, so a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException. An
            // exception thrown by the handler propagates to the caller of OnActivate.
            IScanTesterXEvents_OnActivateEventHandler onActivateDelegate = m_OnActivateDelegate;
            if (onActivateDelegate == null)
                return;
            onActivateDelegate();
        }

        public void OnClick()
        {
            IScanTesterXEvents_OnClickEventHandler onClickDelegate = m_OnClickDelegate;
            if (onClickDelegate == null)
                return;
            onClickDelegate();
        }

        public void OnCreate()
        {
            IScanTesterXEvents_OnCreateEventHandler onCreateDelegate = m_OnCreateDelegate;
            if (onCreateDelegate == null)
                return;
            onCreateDelegate();
        }

        public void OnDblClick()
        {
            IScanTesterXEvents_OnDblClickEventHandler onDblClickDelegate = m_OnDblClickDelegate;
            if (onDblClickDelegate == null)
                return;
            onDblClickDelegate();
        }

        public void OnDestroy()
        {
            IScanTesterXEvents_OnDestroyEventHandler onDestroyDelegate = m_OnDestroyDelegate;
            if (onDestroyDelegate == null)
                return;
            onDestroyDelegate();
        }

        public void OnDeactivate()
        {
            IScanTesterXEvents_OnDeactivateEventHandler onDeactivateDelegate = m_OnDeactivateDelegate;
            if (onDeactivateDelegate == null)
                return;
            onDeactivateDelegate();
        }

        /// <summary>
        /// The short is passed by reference through the delegate, so a handler can change it and
        /// the caller sees the new value. With chained handlers, each one sees the value left by
        /// the one before, and the last one's value is returned.
        /// </summary>
        public void OnKeyPress(ref short a)
        {
            IScanTesterXEvents_OnKeyPressEventHandler onKeyPressDelegate = m_OnKeyPressDelegate;
            if (onKeyPressDelegate == null)
                return;
            onKeyPressDelegate(ref a);
        }

        public void OnPaint()
        {
            IScanTesterXEvents_OnPaintEventHandler onPaintDelegate = m_OnPaintDelegate;
            if (onPaintDelegate == null)
                return;
            onPaintDelegate();
        }

        public void OnDataUpdated()
        {
            IScanTesterXEvents_OnDataUpdatedEventHandler updatedDelegate = m_OnDataUpdatedDelegate;
            if (updatedDelegate == null)
                return;
            updatedDelegate();
        }

        /// <summary>
        /// No range is checked, so any value the source sends, such as 150 or -1, reaches the
        /// handler unchanged.
        /// </summary>
        public void OnProgressUpdated(int a)
        {
            IScanTesterXEvents_OnProgressUpdatedEventHandler updatedDelegate = m_OnProgressUpdatedDelegate;
            if (updatedDelegate == null)
                return;
            updatedDelegate(a);
        }

        /// <summary>
        /// A null or empty string is passed on as is; the call is skipped only when the delegate is
        /// null.
        /// </summary>
        public void OnNewStatus(string a)
        {
            IScanTesterXEvents_OnNewStatusEventHandler onNewStatusDelegate = m_OnNewStatusDelegate;
            if (onNewStatusDelegate == null)
                return;
            onNewStatusDelegate(a);
        }

        public void OnHelpURLUpdated(string a)
        {
            IScanTesterXEvents_OnHelpURLUpdatedEventHandler updatedDelegate = m_OnHelpURLUpdatedDelegate;
            if (updatedDelegate == null)
                return;
            updatedDelegate(a);
        }

        /// <summary>
        /// This uses a delegate field separate from OnProgressUpdated, so subscribing to one
        /// progress event does not trigger the other.
        /// </summary>
        public void OnFirmwareProgressUpdated(int a)
        {
            IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler updatedDelegate = m_OnFirmwareProgressUpdatedDelegate;
            if (updatedDelegate == null)
                return;
            updatedDelegate(a);
        }

        public void OnFirmwareLoaded(string a)
        {
            IScanTesterXEvents_OnFirmwareLoadedEventHandler firmwareLoadedDelegate = m_OnFirmwareLoadedDelegate;
            if (firmwareLoadedDelegate == null)
                return;
            firmwareLoadedDelegate(a);
        }

        public void OnFirmwareSaved(string a)
        {
            IScanTesterXEvents_OnFirmwareSavedEventHandler firmwareSavedDelegate = m_OnFirmwareSavedDelegate;
            if (firmwareSavedDelegate == null)
                return;
            firmwareSavedDelegate(a);
        }
    }
}
