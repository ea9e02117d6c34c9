/*
 * Declares the control's event interface, one delegate type per event, and the add and remove
 * interface through which .NET code subscribes to those events. A handler given to an add_ method
 * goes to the provider type named by ComEventInterface. ScanTesterX builds that provider from this
 * attribute. When a sink advised at the control's connection point is called, the matching
 * delegate runs with the same arguments. Each event has one delegate type and one add_/remove_
 * pair, and all three share the event's parameters.
 */
namespace ScanTesterProj {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The control's event interface, raised on every sink advised at its connection point.
    /// </summary>
    [ComImport]
    [Guid("638CCFD9-228B-4532-AD45-B256295B3D02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IScanTesterXEvents {
        /// <summary>
        /// Every method returns void, so a sink can only hand something back to the control through
        /// OnKeyPress's by-reference argument.
        /// </summary>
        void OnActivate();
        
        void OnClick();
        
        void OnCreate();
        
        void OnDblClick();
        
        void OnDestroy();
        
        void OnDeactivate();
        
        /// <summary>
        /// The key code is passed by reference, so a handler may overwrite it and the caller reads
        /// the new value after the call; the example turns 97 into 65 by upper-casing it.
        /// </summary>
        void OnKeyPress(ref short a);
        
        void OnPaint();
        
        void OnDataUpdated();
        
        /// <summary>
        /// No range is checked on this side; the tests pass 40 and 75, and the example passes any
        /// int parsed from its input.
        /// </summary>
        void OnProgressUpdated(int a);
        
        void OnNewStatus(string a);
        
        void OnHelpURLUpdated(string a);
        
        void OnFirmwareProgressUpdated(int a);
        
        void OnFirmwareLoaded(string a);
        
        void OnFirmwareSaved(string a);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegate types out of what COM sees; each one mirrors the
    /// parameters of its interface method, so handlers get the raised arguments unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnActivateEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnClickEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnCreateEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnDblClickEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnDestroyEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnDeactivateEventHandler();
    
    /// <summary>
    /// The ref parameter matches OnKeyPress, so a handler's change to the key code travels back to
    /// the code that raised the event.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnKeyPressEventHandler(ref short a);
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnPaintEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnDataUpdatedEventHandler();
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnProgressUpdatedEventHandler(int a);
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnNewStatusEventHandler(string a);
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnHelpURLUpdatedEventHandler(string a);
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler(int a);
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnFirmwareLoadedEventHandler(string a);
    
    [ComVisible(false)]
    public delegate void IScanTesterXEvents_OnFirmwareSavedEventHandler(string a);
    
    /// <summary>
    /// The events of the control, as a .NET caller adds and removes their handlers.
    /// </summary>
    [ComEventInterface(typeof(IScanTesterXEvents), typeof(IScanTesterXEvents_EventProvider))]
    [ComVisible(false)]
    public interface IScanTesterXEvents_Event {
        /// <summary>
        /// The tests require that adding the same handler twice makes it run twice and needs two
        /// removes, and that removing a handler never added changes nothing.
        /// </summary>
        void add_OnActivate(IScanTesterXEvents_OnActivateEventHandler handler);
        
        /// <summary>
        /// Takes off one subscription of that handler to this event only; the same delegate added
        /// to another event keeps running there.
        /// </summary>
        void remove_OnActivate(IScanTesterXEvents_OnActivateEventHandler handler);
        
        void add_OnClick(IScanTesterXEvents_OnClickEventHandler handler);
        
        void remove_OnClick(IScanTesterXEvents_OnClickEventHandler handler);
        
        void add_OnCreate(IScanTesterXEvents_OnCreateEventHandler handler);
        
        void remove_OnCreate(IScanTesterXEvents_OnCreateEventHandler handler);
        
        void add_OnDblClick(IScanTesterXEvents_OnDblClickEventHandler handler);
        
        void remove_OnDblClick(IScanTesterXEvents_OnDblClickEventHandler handler);
        
        void add_OnDestroy(IScanTesterXEvents_OnDestroyEventHandler handler);
        
        void remove_OnDestroy(IScanTesterXEvents_OnDestroyEventHandler handler);
        
        void add_OnDeactivate(IScanTesterXEvents_OnDeactivateEventHandler handler);
        
        void remove_OnDeactivate(IScanTesterXEvents_OnDeactivateEventHandler handler);
        
        void add_OnKeyPress(IScanTesterXEvents_OnKeyPressEventHandler handler);
        
        void remove_OnKeyPress(IScanTesterXEvents_OnKeyPressEventHandler handler);
        
        void add_OnPaint(IScanTesterXEvents_OnPaintEventHandler handler);
        
        void remove_OnPaint(IScanTesterXEvents_OnPaintEventHandler handler);
        
        void add_OnDataUpdated(IScanTesterXEvents_OnDataUpdatedEventHandler handler);
        
        void remove_OnDataUpdated(IScanTesterXEvents_OnDataUpdatedEventHandler handler);
        
        void add_OnProgressUpdated(IScanTesterXEvents_OnProgressUpdatedEventHandler handler);
        
        void remove_OnProgressUpdated(IScanTesterXEvents_OnProgressUpdatedEventHandler handler);
        
        void add_OnNewStatus(IScanTesterXEvents_OnNewStatusEventHandler handler);
        
        void remove_OnNewStatus(IScanTesterXEvents_OnNewStatusEventHandler handler);
        
        void add_OnHelpURLUpdated(IScanTesterXEvents_OnHelpURLUpdatedEventHandler handler);
        
        void remove_OnHelpURLUpdated(IScanTesterXEvents_OnHelpURLUpdatedEventHandler handler);
        
        void add_OnFirmwareProgressUpdated(IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler handler);
        
        void remove_OnFirmwareProgressUpdated(IScanTesterXEvents_OnFirmwareProgressUpdatedEventHandler handler);
        
        void add_OnFirmwareLoaded(IScanTesterXEvents_OnFirmwareLoadedEventHandler handler);
        
        void remove_OnFirmwareLoaded(IScanTesterXEvents_OnFirmwareLoadedEventHandler handler);
        
        void add_OnFirmwareSaved(IScanTesterXEvents_OnFirmwareSavedEventHandler handler);
        
        /// <summary>
        /// The tests also require that disposing the object behind this interface unadvises every
        /// subscription at once, leaving no sink at the connection point.
        /// </summary>
        void remove_OnFirmwareSaved(IScanTesterXEvents_OnFirmwareSavedEventHandler handler);
    }
}
