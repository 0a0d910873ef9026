using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace MireNia.Tests
{
    /// <summary>
    /// Stands for a COM object's connection point: records each Advise with a new cookie and
    /// each Unadvise, so a test can call the advised sinks as the COM object would.
    /// </summary>
    class ConnectionPointDouble : IConnectionPointContainer, IConnectionPoint
    {
        public Guid FoundIid;
        public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
        public readonly List<int> Unadvised = new List<int>();
        int lastCookie = 100;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            FoundIid = riid;
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            Sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            Sinks.Remove(dwCookie);
            Unadvised.Add(dwCookie);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
        public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
    }
}
