/*
 * Hosts a COM ActiveX handwriting control on a Windows Forms surface through AxHost, and forwards
 * its properties, methods and events to .NET code. AxHost calls AttachInterfaces to cast the
 * created control into ocx, then CreateSink to connect an AxJMHandWriteXEventMulticaster to the
 * control's event connection point; DetachSink disconnects that link again. When the control fires
 * an event, the multicaster calls the matching internal Raise method on the wrapper, which invokes
 * the handlers added through the public events. Members other than Enabled throw
 * InvalidActiveXStateException while ocx is null.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
namespace AxJMHandWrite
{
    /// <summary>
    /// The GUID here and the string passed to the base constructor name the same COM class, so
    /// changing one without the other makes AxHost create or describe a different control.
    /// </summary>
    [DesignTimeVisible(true)]
    [ClsidAttribute("{99f25cd9-e9cd-4ff4-a555-58ae3ad32ba5}")]
    public class AxJMHandWriteX : AxHost
    {
        /// <summary>
        /// Stays null until AttachInterfaces succeeds; if the cast fails the exception is swallowed
        /// and ocx remains null, so every guarded member throws.
        /// </summary>
        private JMHandWrite.IJMHandWriteX ocx;
        /// <summary>
        /// Sink object handed to the connection point in CreateSink; it only forwards calls back to
        /// this wrapper.
        /// </summary>
        private AxJMHandWriteXEventMulticaster eventMulticaster;
        /// <summary>
        /// Used by DetachSink to disconnect; if CreateSink failed it is null, and the resulting
        /// exception in DetachSink is caught.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        /// <summary>
        /// Handler lists behind the three public events; each is null while nothing is subscribed,
        /// which the Raise methods check before invoking.
        /// </summary>
        private EventHandler activateHandler;
        private EventHandler deactivateHandler;
        private IJMHandWriteXEvents_OnRecognizerContextEventHandler recognizerContextHandler;
        public AxJMHandWriteX() : 
                base("99f25cd9-e9cd-4ff4-a555-58ae3ad32ba5")
        {
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [DispId(-514)]
        [Browsable(false)]
        public override bool Enabled
        {
            get
            {
                // PropsValid is false while AxHost is still setting up the control, so the getter
                // reads the wrapper's own value until the COM object can be asked.
                if ((this.ocx != null) && this.PropsValid())
                {
                    return this.ocx.Enabled;
                }
                return base.Enabled;
            }
            set
            {
                // The base value is set first so the wrapper keeps the state even when ocx does
                // not exist yet; the COM control is only updated once it is attached.
                base.Enabled = value;
                if ((this.ocx != null))
                {
                    this.ocx.Enabled = value;
                }
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [DispId(201)]
        public virtual int MaxResult
        {
            get
            {
                if ((this.ocx == null))
                {
                    // Throwing here, rather than returning 0, tells the caller the control has not
                    // been created instead of handing back a value that looks valid.
                    throw new AxHost.InvalidActiveXStateException("MaxResult", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MaxResult;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MaxResult", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MaxResult = value;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [DispId(202)]
        public virtual int PenColor
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PenColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PenColor;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PenColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PenColor = value;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [DispId(203)]
        public virtual int PenWidth
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PenWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PenWidth;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PenWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PenWidth = value;
            }
        }
        public event EventHandler OnActivate
        {
            // Synchronized locks the instance around the read-combine-write of the field, so two
            // threads subscribing at once cannot drop a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null field returns value itself, so the first subscriber needs no
                // special case.
                this.activateHandler = ((EventHandler)(System.Delegate.Combine(this.activateHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.activateHandler = ((EventHandler)(System.Delegate.Remove(this.activateHandler, value)));
            }
        }
        public event EventHandler OnDeactivate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.deactivateHandler = ((EventHandler)(System.Delegate.Combine(this.deactivateHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.deactivateHandler = ((EventHandler)(System.Delegate.Remove(this.deactivateHandler, value)));
            }
        }
        public event IJMHandWriteXEvents_OnRecognizerContextEventHandler OnRecognizerContext
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.recognizerContextHandler = ((IJMHandWriteXEvents_OnRecognizerContextEventHandler)(System.Delegate.Combine(this.recognizerContextHandler, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.recognizerContextHandler = ((IJMHandWriteXEvents_OnRecognizerContextEventHandler)(System.Delegate.Remove(this.recognizerContextHandler, value)));
            }
        }
        public virtual void ClearStroke()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ClearStroke", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearStroke();
        }
        /// <summary>
        /// The handle is passed unchanged to the COM method.
        /// </summary>
        public virtual void InitHandWrite(int hWND)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("InitHandWrite", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InitHandWrite(hWND);
        }
        /// <summary>
        /// Any failure while creating the sink or connecting is swallowed, leaving the control
        /// working but with no events reaching the .NET handlers.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxJMHandWriteXEventMulticaster(this);
                // The cookie ties the multicaster to the control's IJMHandWriteXEvents connection
                // point; it must be kept so the link can be undone later.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(JMHandWrite.IJMHandWriteXEvents));
            }
            catch (System.Exception)
            {
            }
        }
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// GetOcx returns the underlying COM object; the cast to IJMHandWriteX fails if the object
        /// does not implement it, and that failure leaves ocx null.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((JMHandWrite.IJMHandWriteX)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Called by the multicaster when the control fires its activate event; with no subscribers
        /// nothing happens.
        /// </summary>
        internal void RaiseOnOnActivate(object sender, EventArgs e)
        {
            if ((this.activateHandler != null))
            {
                this.activateHandler(sender, e);
            }
        }
        internal void RaiseOnOnDeactivate(object sender, EventArgs e)
        {
            if ((this.deactivateHandler != null))
            {
                this.deactivateHandler(sender, e);
            }
        }
        /// <summary>
        /// Handlers receive the event object built by the multicaster, whose contextList holds the
        /// string the control sent.
        /// </summary>
        internal void RaiseOnOnRecognizerContext(object sender, IJMHandWriteXEvents_OnRecognizerContextEvent e)
        {
            if ((this.recognizerContextHandler != null))
            {
                this.recognizerContextHandler(sender, e);
            }
        }
    }

    /// <summary>
    /// Carries the control's string as a public field; it does not derive from EventArgs.
    /// </summary>
    public class IJMHandWriteXEvents_OnRecognizerContextEvent
    {
        public string contextList;
        public IJMHandWriteXEvents_OnRecognizerContextEvent(string contextList)
        {
            this.contextList = contextList;
        }
    }

    /// <summary>
    /// ClassInterfaceType.None keeps COM from seeing a generated class interface, so the control
    /// reaches this object only through the event interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxJMHandWriteXEventMulticaster : JMHandWrite.IJMHandWriteXEvents
    {
        private AxJMHandWriteX parent;
        public AxJMHandWriteXEventMulticaster(AxJMHandWriteX parent)
        {
            this.parent = parent;
        }
        public virtual void OnActivate()
        {
            // The wrapper, not the COM object, is passed as sender, so handlers get the control
            // they subscribed on; a new EventArgs is made per call.
            this.parent.RaiseOnOnActivate(parent, new System.EventArgs());
        }
        public virtual void OnDeactivate()
        {
            this.parent.RaiseOnOnDeactivate(parent, new System.EventArgs());
        }
        public virtual void OnRecognizerContext(string contextList)
        {
            // The raw string from COM is wrapped in an event object before the wrapper's handlers
            // see it.
            this.parent.RaiseOnOnRecognizerContext(parent, new IJMHandWriteXEvents_OnRecognizerContextEvent(contextList));
        }
    }

    /// <summary>
    /// Signature of handlers for OnRecognizerContext, taking the wrapper as sender and the wrapped
    /// context string.
    /// </summary>
    public delegate void IJMHandWriteXEvents_OnRecognizerContextEventHandler(object sender, IJMHandWriteXEvents_OnRecognizerContextEvent e);
}
