// Stand-in for the handwriting ActiveX control (CLSID 99f25cd9-e9cd-4ff4-a555-58ae3ad32ba5) and
// its type library, which are Windows-only and can't be had here. It recognises nothing: it keeps
// the values set on it, and Write, Activate and Deactivate play the pen and the pad's focus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace JMHandWrite
{
    public interface IJMHandWriteX
    {
        bool Enabled { get; set; }
        int MaxResult { get; set; }
        int PenColor { get; set; }
        int PenWidth { get; set; }
        void ClearStroke();
        void InitHandWrite(int hWND);
    }

    public interface IJMHandWriteXEvents
    {
        void OnActivate();
        void OnDeactivate();
        void OnRecognizerContext(string contextList);
    }

    [Guid("99f25cd9-e9cd-4ff4-a555-58ae3ad32ba5")]
    public class JMHandWriteX : IJMHandWriteX, IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, IJMHandWriteXEvents> sinks = new Dictionary<int, IJMHandWriteXEvents>();
        private int lastCookie;
        public bool Enabled { get; set; } = true;
        public int MaxResult { get; set; }
        public int PenColor { get; set; }
        public int PenWidth { get; set; }
        public int HWnd { get; private set; }
        public int Strokes { get; private set; }
        public void ClearStroke()
        {
            this.Strokes = 0;
        }
        public void InitHandWrite(int hWND)
        {
            this.HWnd = hWND;
        }
        public void Write(string contextList)
        {
            this.Strokes++;
            this.Raise(sink => sink.OnRecognizerContext(contextList));
        }
        public void Activate()
        {
            this.Raise(sink => sink.OnActivate());
        }
        public void Deactivate()
        {
            this.Raise(sink => sink.OnDeactivate());
        }
        private void Raise(Action<IJMHandWriteXEvents> call)
        {
            foreach (IJMHandWriteXEvents sink in this.sinks.Values.ToList())
            {
                call(sink);
            }
        }
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // An interface other than the event one gives a null connection point here with no
            // error, where a COM container fails the call with CONNECT_E_NOCONNECTION.
            ppCP = riid == typeof(IJMHandWriteXEvents).GUID ? this : null;
        }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // Enumerating connection points, and connections below, is not supported in this stub,
            // while a COM container hands back enumerators.
            throw new NotSupportedException();
        }
        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(IJMHandWriteXEvents).GUID;
        }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++this.lastCookie;
            this.sinks.Add(pdwCookie, (IJMHandWriteXEvents)pUnkSink);
        }
        public void Unadvise(int dwCookie)
        {
            this.sinks.Remove(dwCookie);
        }
        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
