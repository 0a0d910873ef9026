/*
 * Checks the interop event provider for the control's events against ConnectionPointDouble. Each
 * handler that is added advises its own sink. Calling every sink runs each handler once, and
 * removing one handler unadvises only that handler's cookie.
 */
using System;
using System.Linq;
using MyActiveXLib;
using Xunit;

namespace MireNia.Tests
{
    public class MyActiveXEventsTests
    {
        [Fact]
        public void ParameterLoadedReachesEachHandlerOnceAndRemoveUnadvisesOnlyItsCookie()
        {
            var connectionPoint = new ConnectionPointDouble();
            _DMyActiveXEvents_Event webcam = new _DMyActiveXEvents_EventProvider(connectionPoint);
            int first = 0, second = 0;
            _DMyActiveXEvents_ParameterLoadedEventHandler firstHandler = () => first++;
            webcam.ParameterLoaded += firstHandler;
            webcam.ParameterLoaded += () => second++;

            // The provider finds the connection point by the IID of the events interface, which
            // the double records.
            Assert.Equal(new Guid("78099343-A8FF-4867-A537-06F31034F22B"), connectionPoint.FoundIid);
            Assert.Equal(2, connectionPoint.Sinks.Count);
            foreach (_DMyActiveXEvents sink in connectionPoint.Sinks.Values)
                sink.ParameterLoaded();
            Assert.Equal(1, first);
            Assert.Equal(1, second);

            // The double hands out increasing cookies, so the smallest cookie belongs to the first
            // handler added.
            int firstCookie = connectionPoint.Sinks.Keys.Min();
            webcam.ParameterLoaded -= firstHandler;
            Assert.Equal(new[] { firstCookie }, connectionPoint.Unadvised);
            foreach (_DMyActiveXEvents sink in connectionPoint.Sinks.Values)
                sink.ParameterLoaded();
            Assert.Equal(1, first);
            Assert.Equal(2, second);
        }
    }
}
