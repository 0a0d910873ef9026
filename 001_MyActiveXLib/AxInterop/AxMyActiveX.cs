/*
 * Hosts the webcam ActiveX control on a Windows Forms surface through AxHost. The base constructor
 * is given the control's class id, AttachInterfaces stores the created control in ocx, and
 * CreateSink connects a multicaster to the control's _DMyActiveXEvents connection point. Every
 * property and method forwards to ocx and throws InvalidActiveXStateException while ocx is still
 * null. A ParameterLoaded call from the control reaches the multicaster, which raises the
 * wrapper's own ParameterLoaded event through RaiseOnParameterLoaded. DetachSink ends the event
 * connection.
 */
namespace AxMyActiveXLib
{
    /// <summary>
    /// Windows Forms wrapper for the webcam ActiveX control (CLSID 36299202-09EF-4ABF-ADB9-47C599DBE778),
    /// in the shape the ActiveX importer gives: calls are forwarded to the control once it is created.
    /// </summary>
    [System.Windows.Forms.AxHost.Clsid("{36299202-09ef-4abf-adb9-47c599dbe778}")]
    [System.ComponentModel.DesignTimeVisible(true)]
    public class AxMyActiveX : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Null until AttachInterfaces runs; each forwarding member checks this first, so no call
        /// reaches a control that does not exist yet.
        /// </summary>
        private MyActiveXLib.MyActiveX ocx;

        private AxMyActiveXEventMulticaster eventMulticaster;

        /// <summary>
        /// The live connection between the control's event source and eventMulticaster; null before
        /// CreateSink and after DetachSink.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        public AxMyActiveX() :
                base("36299202-09ef-4abf-adb9-47c599dbe778")
        {
        }

        public event System.EventHandler ParameterLoaded;

        [System.Runtime.InteropServices.DispId(1)]
        public virtual string prxFilePath
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("prxFilePath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.prxFilePath;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("prxFilePath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.prxFilePath = value;
            }
        }

        [System.Runtime.InteropServices.DispId(2)]
        public virtual string OutputFilePath
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OutputFilePath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.OutputFilePath;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OutputFilePath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.OutputFilePath = value;
            }
        }

        public virtual void DeleteGraph()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteGraph", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeleteGraph();
        }

        public virtual void LoadParameter()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadParameter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LoadParameter();
        }

        public virtual void StopRecording()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StopRecording", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StopRecording();
        }

        protected override void CreateSink()
        {
            this.eventMulticaster = new AxMyActiveXEventMulticaster(this);
            // Passes ocx as the event source, so AttachInterfaces must have set it first; the
            // multicaster is created one line earlier because the cookie connects that object to
            // the control.
            this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(MyActiveXLib._DMyActiveXEvents));
        }

        protected override void DetachSink()
        {
            if ((this.cookie != null))
            {
                // Disconnecting and then clearing the cookie makes a second DetachSink call do
                // nothing rather than disconnect twice.
                this.cookie.Disconnect();
                this.cookie = null;
            }
        }

        protected override void AttachInterfaces()
        {
            // The cast requires the created control to implement MyActiveX, and it throws
            // InvalidCastException if it does not; every forwarding member depends on this field.
            this.ocx = ((MyActiveXLib.MyActiveX)(this.GetOcx()));
        }

        internal void RaiseOnParameterLoaded(object sender, System.EventArgs e)
        {
            // The delegate is null when nothing has subscribed, so the check skips raising the
            // event in that case.
            if ((this.ParameterLoaded != null))
            {
                this.ParameterLoaded(sender, e);
            }
        }
    }

    /// <summary>
    /// The sink the control calls through _DMyActiveXEvents; it raises the wrapper's events.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxMyActiveXEventMulticaster : MyActiveXLib._DMyActiveXEvents
    {
        private AxMyActiveX parent;

        public AxMyActiveXEventMulticaster(AxMyActiveX parent)
        {
            this.parent = parent;
        }

        public virtual void ParameterLoaded()
        {
            // The wrapper, not the COM control, becomes the sender, so handlers see the Windows
            // Forms control; each notification gets a new, empty EventArgs.
            this.parent.RaiseOnParameterLoaded(this.parent, new System.EventArgs());
        }
    }
}
