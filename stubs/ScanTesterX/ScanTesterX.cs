// Stand-in for the ScanTesterX ActiveX control, managed side: it makes the native stand-in in
// libscantesterx.so, hands out its events the way the .NET Framework does for a COM control on
// Windows, and raises an event on the sinks advised at its connection point.
namespace Stubs {
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using ScanTesterProj;
    
    
    public sealed class ScanTesterX {
        
        [DllImport("scantesterx")]
        private static extern IntPtr scantesterx_create();
        
        [DllImport("scantesterx")]
        private static extern int scantesterx_sinks(IntPtr control, IntPtr[] sinks, int max);
        
        private readonly IntPtr control;
        
        private readonly object comObject;
        
        private IScanTesterXEvents_Event events;
        
        public ScanTesterX() {
            control = scantesterx_create();
            comObject = Marshal.GetObjectForIUnknown(control);
            // The wrapper holds its own reference; the one from scantesterx_create is not needed.
            Marshal.Release(control);
        }
        
        /// <summary>
        /// The control's events, served by the provider that ComEventInterface names, made once
        /// for this control as the runtime does when a caller casts a COM control to the
        /// interface.
        /// </summary>
        public IScanTesterXEvents_Event Events {
            get {
                if ((events == null)) {
                    ComEventInterfaceAttribute attribute = typeof(IScanTesterXEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
                    events = ((IScanTesterXEvents_Event)(Activator.CreateInstance(attribute.EventProvider, comObject)));
                }
                return events;
            }
        }
        
        /// <summary>
        /// Raises one event on every sink advised now, in the order they were advised.
        /// </summary>
        public void Fire(Action<IScanTesterXEvents> raise) {
            IntPtr[] sinks = new IntPtr[scantesterx_sinks(control, null, 0)];
            scantesterx_sinks(control, sinks, sinks.Length);
            foreach (IScanTesterXEvents sink in sinks.Select(Marshal.GetObjectForIUnknown).ToList()) {
                raise(sink);
            }
        }
    }
}
