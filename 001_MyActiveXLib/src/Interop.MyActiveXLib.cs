/*
 * Declares the managed face of an ActiveX control: a creatable class with two BStr string
 * properties and three methods, plus a ParameterLoaded event. Calls on MyActiveXClass go through
 * its extern members and are matched to the control by DispId. Subscribing to ParameterLoaded goes
 * through _DMyActiveXEvents_EventProvider. The provider finds the control's connection point for
 * the event interface and registers one sink helper per handler. When the control fires the event,
 * the sink calls that handler. The provider's add, remove and UnadviseAll lock on the provider,
 * and its connection point and helper list live only while at least one handler is registered.
 */
#pragma warning disable CS0108
namespace MyActiveXLib
{
    /// <summary>
    /// Handler type for ParameterLoaded; it takes no arguments, so subscribers learn only that the
    /// event fired.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DMyActiveXEvents_ParameterLoadedEventHandler();

    /// <summary>
    /// Outgoing dispatch-only interface the control calls back on; its GUID must equal the IID that
    /// Init passes to FindConnectionPoint, or no connection point is found.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("78099343-A8FF-4867-A537-06F31034F22B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _DMyActiveXEvents
    {
        /// <summary>
        /// Dispatch ID 1 is how the control identifies this callback when it raises the event.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        void ParameterLoaded();
    }

    /// <summary>
    /// Managed event view of the callback interface; ComEventInterface names the provider type that
    /// performs the add and remove of handlers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.ComEventInterface(typeof(_DMyActiveXEvents), typeof(_DMyActiveXEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface _DMyActiveXEvents_Event
    {
        event _DMyActiveXEvents_ParameterLoadedEventHandler ParameterLoaded;
    }

    /// <summary>
    /// Because of the CoClass attribute, writing new MyActiveX() in C# creates a MyActiveXClass
    /// instance; it combines the method interface and the event view.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("98AF8A06-7DFE-472D-A713-A0C6F22FDC3D")]
    [System.Runtime.InteropServices.CoClass(typeof(MyActiveXClass))]
    public interface MyActiveX : _DMyActiveX, _DMyActiveXEvents_Event
    {
    }

    /// <summary>
    /// Runtime-callable class for the control: its members have no managed bodies, and
    /// ComSourceInterfaces lists _DMyActiveXEvents as its event source, with the list ended by a
    /// double null.
    /// </summary>
    [System.Runtime.InteropServices.Guid("36299202-09EF-4ABF-ADB9-47C599DBE778")]
    [System.Runtime.InteropServices.ComSourceInterfaces("MyActiveXLib._DMyActiveXEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.ComImport()]
    public class MyActiveXClass : _DMyActiveX, MyActiveX, _DMyActiveXEvents_Event
    {
        /// <summary>
        /// Each DispId here must equal the one on the same member in _DMyActiveX, since calls are
        /// made by dispatch ID.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        public virtual extern void DeleteGraph();

        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        public virtual extern void LoadParameter();

        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        public virtual extern void StopRecording();

        /// <summary>
        /// Strings cross to the control as BSTRs in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern string prxFilePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern string OutputFilePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Adding a handler here runs add_ParameterLoaded on the event provider, which opens a
        /// connection to the control.
        /// </summary>
        public virtual extern event _DMyActiveXEvents_ParameterLoadedEventHandler ParameterLoaded;
    }

    /// <summary>
    /// Shares its GUID with MyActiveX, so both name the same dispatch interface of the control.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("98AF8A06-7DFE-472D-A713-A0C6F22FDC3D")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _DMyActiveX
    {
        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        void DeleteGraph();

        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        void LoadParameter();

        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSig()]
        void StopRecording();

        [System.Runtime.InteropServices.DispId(1)]
        string prxFilePath
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [System.Runtime.InteropServices.DispId(2)]
        string OutputFilePath
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Sink object handed to the connection point; one is created per added handler, and it holds
    /// the cookie needed to unadvise it later.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DMyActiveXEvents_SinkHelper : _DMyActiveXEvents
    {
        /// <summary>
        /// Public field so that Advise can write the cookie directly through an out argument.
        /// </summary>
        public int m_dwCookie;
        public _DMyActiveXEvents_ParameterLoadedEventHandler m_ParameterLoadedDelegate;

        internal _DMyActiveXEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ParameterLoadedDelegate = null;
        }

        /// <summary>
        /// The null check covers a callback that arrives after Advise but before
        /// add_ParameterLoaded stores the delegate.
        /// </summary>
        public void ParameterLoaded()
        {
            if (m_ParameterLoadedDelegate != null)
            {
                m_ParameterLoadedDelegate();
            }
        }
    }

    internal sealed partial class _DMyActiveXEvents_EventProvider : _DMyActiveXEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Null until the first add, and again after the last handler is removed or UnadviseAll
        /// runs; add uses this null to decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Holds one sink helper per registered handler, in add order; it is null whenever
        /// m_ConnectionPoint is null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Set once in the constructor and kept even after the connection point is released, so a
        /// later add can look it up again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private void Init()
        {
            System.Guid tmpIID = new System.Guid("78099343-A8FF-4867-A537-06F31034F22B");
            // If this lookup throws, m_ConnectionPoint stays null and the next add retries Init.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call registers a separate sink, so adding the same handler twice makes the control
        /// call it twice per event.
        /// </summary>
        public void add_ParameterLoaded(_DMyActiveXEvents_ParameterLoadedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _DMyActiveXEvents_SinkHelper helper = new _DMyActiveXEvents_SinkHelper();
                // The sink is advised before its delegate is set; see the null check in the
                // helper's ParameterLoaded.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_ParameterLoadedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first helper whose delegate equals handler; a handler that was never
        /// added, or a call before any add, changes nothing.
        /// </summary>
        public void remove_ParameterLoaded(_DMyActiveXEvents_ParameterLoadedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _DMyActiveXEvents_SinkHelper helper = (_DMyActiveXEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_ParameterLoadedDelegate != null && helper.m_ParameterLoadedDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count was read before RemoveAt, so count <= 1 means the list is
                                // now empty. Example: with handlers A and B, removing A (count 2)
                                // keeps the connection, and removing B (count 1) releases it and
                                // nulls both fields.
                                if (count <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Explicit implementation through which the runtime routes subscriptions to the two public
        /// methods above.
        /// </summary>
        event _DMyActiveXEvents_ParameterLoadedEventHandler _DMyActiveXEvents_Event.ParameterLoaded
        {
            add { add_ParameterLoaded(value); }
            remove { remove_ParameterLoaded(value); }
        }

        /// <summary>
        /// Called from Dispose: every sink still advised is unadvised and the connection point is
        /// released.
        /// </summary>
        public void UnadviseAll()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // When no handler is registered, the connection point is null and nothing is done.
                if (m_ConnectionPoint != null)
                {
                    foreach (_DMyActiveXEvents_SinkHelper helper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast throws if the control does not support connection points; no lookup happens
        /// until the first handler is added.
        /// </summary>
        public _DMyActiveXEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Calling Dispose again is harmless, because UnadviseAll does nothing once the connection
        /// point is null.
        /// </summary>
        public void Dispose()
        {
            UnadviseAll();
            System.GC.SuppressFinalize(this);
        }
    }
}
