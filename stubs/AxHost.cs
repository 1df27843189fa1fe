// Stand-in for the ActiveX hosting of System.Windows.Forms.AxHost, which Mono lacks off Windows.
// There is no COM here: the control is the class whose [Guid] is the CLSID, found among the
// assemblies that the wrapper's assembly references, and its events connect through the
// managed IConnectionPointContainer and IConnectionPoint interfaces.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
namespace System.Windows.Forms
{
    public abstract class AxHost : Control
    {
        private readonly Guid clsid;
        private object ocx;
        protected AxHost(string clsid)
        {
            this.clsid = new Guid(clsid);
        }
        public new virtual bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            if ((this.ocx == null))
            {
                Type type = this.GetType().Assembly.GetReferencedAssemblies().Select(Assembly.Load)
                    .SelectMany(a => a.GetTypes()).First(t => t.IsClass && t.GUID == this.clsid);
                this.ocx = Activator.CreateInstance(type);
                this.AttachInterfaces();
                this.CreateSink();
            }
            base.OnHandleCreated(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DetachSink();
            }
            base.Dispose(disposing);
        }
        protected virtual void AttachInterfaces()
        {
        }
        protected virtual void CreateSink()
        {
        }
        protected virtual void DetachSink()
        {
        }
        public object GetOcx()
        {
            return this.ocx;
        }
        protected bool PropsValid()
        {
            return (this.ocx != null);
        }

        public enum ActiveXInvokeKind
        {
            MethodInvoke,
            PropertyGet,
            PropertySet
        }

        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind) :
                    base(kind + " of " + name + " needs the ActiveX control, which is not created yet.")
            {
            }
        }

        public class ConnectionPointCookie
        {
            private readonly IConnectionPoint connectionPoint;
            private readonly int cookie;
            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                Guid iid = eventInterface.GUID;
                ((IConnectionPointContainer)source).FindConnectionPoint(ref iid, out this.connectionPoint);
                this.connectionPoint.Advise(sink, out this.cookie);
            }
            public void Disconnect()
            {
                this.connectionPoint.Unadvise(this.cookie);
            }
        }

        [AttributeUsage(AttributeTargets.Class)]
        public sealed class ClsidAttribute : Attribute
        {
            /// <summary>
            /// The CLSID passed here is dropped, unlike the Windows Forms attribute, which keeps it
            /// as its Value; this stub finds the control only through the string given to the
            /// AxHost constructor.
            /// </summary>
            public ClsidAttribute(string clsid)
            {
            }
        }
    }
}
