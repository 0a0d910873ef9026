/*
 * Checks that the event provider gives each subscribed event its own sink on the connection point
 * double. Each sink forwards calls only to its own handler, and unsubscribing unadvises just that
 * sink's cookie.
 */
using System;
using System.Linq;
using WMVCreatorLib;
using Xunit;

namespace MireNia.Tests
{
    public class WMVCreatorEventsTests
    {
        [Fact]
        public void EncoderEventsReachOnlyTheirOwnHandlerAndRemoveUnadvisesItsCookie()
        {
            var connectionPoint = new ConnectionPointDouble();
            _IWMVCreatorObjEvents_Event encoder = new _IWMVCreatorObjEvents_EventProvider(connectionPoint);
            int completed = 0;
            string error = null;
            _IWMVCreatorObjEvents_OnCompleteEventHandler onComplete = () => completed++;
            encoder.OnComplete += onComplete;
            encoder.OnError += (number, message) => error = number + " " + message;
            encoder.Fire_OnProgress += (out double progress) => progress = 42.5;

            Assert.Equal(new Guid("4A79B56A-8C4D-438E-A5B7-B9055841893A"), connectionPoint.FoundIid);
            // Three subscriptions give three sinks, one per event, rather than one shared sink.
            Assert.Equal(3, connectionPoint.Sinks.Count);
            // Every sink receives all three calls, so a handler reached through more than one sink
            // would show up in the counts below.
            var progressValues = connectionPoint.Sinks.Values.Cast<_IWMVCreatorObjEvents>().Select(sink =>
            {
                sink.OnComplete();
                sink.OnError(7, "disk full");
                double progress;
                sink.Fire_OnProgress(out progress);
                return progress;
            }).ToList();
            Assert.Equal(1, completed);
            Assert.Equal("7 disk full", error);
            // Sinks without a progress handler leave the out value at 0.0, so only one of the
            // three reports 42.5.
            Assert.Equal(new[] { 0.0, 0.0, 42.5 }, progressValues.OrderBy(p => p));

            // The cookie belongs to the one sink whose complete delegate is set.
            int completeCookie = connectionPoint.Sinks.Single(s => ((_IWMVCreatorObjEvents_SinkHelper)s.Value).m_OnCompleteDelegate != null).Key;
            encoder.OnComplete -= onComplete;
            Assert.Equal(new[] { completeCookie }, connectionPoint.Unadvised);
            Assert.Equal(2, connectionPoint.Sinks.Count);
        }
    }
}
