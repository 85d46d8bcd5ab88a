/*
 * Checks the event hub HF.GE: handlers are attached to event names, optionally with a priority,
 * and RaiseEvent passes them an IEventArg carrying the name, sender and data. Each test starts
 * from a reset framework.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests.Framework
{
    public class EventTests
    {
        public EventTests() { FrameworkFixture.Reset(); }

        [Fact]
        public void RaisedEventReachesItsHandlerWithSenderAndData()
        {
            IEventArg got = null;
            HF.GE.AttachEvent("Hit", a => got = a);
            HF.GE.RaiseEvent("Hit", this, 7);
            Assert.Equal("Hit", got.Name);
            Assert.Same(this, got.Sender);
            Assert.Equal(7, got.Data);
        }

        [Fact]
        public void HandlersRunByPriorityLowestFirstAndOnceEvenIfAddedTwice()
        {
            var log = new List<string>();
            Action<IEventArg> a = _ => log.Add("a"), b = _ => log.Add("b"), c = _ => log.Add("c");
            // Trace: b at -1 runs first, c at the default priority next and a at 5 last, giving
            // bca; c is attached three times but runs once.
            HF.GE.AttachEvent("E", 5, a);
            HF.GE.AttachEvent("E", c, c);
            HF.GE.AttachEvent("E", -1, b);
            HF.GE.AttachEvent("E", c);
            HF.GE.RaiseEvent("E");
            Assert.Equal("bca", string.Join("", log));
        }

        [Fact]
        public void RemovedAndClearedHandlersNoLongerRun()
        {
            var n = 0;
            Action<IEventArg> h = _ => n++, other = _ => n += 10;
            HF.GE.AttachEvent("A", h, other);
            HF.GE.AttachEvent("B", 3, h);
            // Only h leaves A, so raising A runs other alone: n goes from 0 to 10.
            HF.GE.RemoveHandlers("A", h);
            HF.GE.RaiseEvent("A");
            Assert.Equal(10, n);

            HF.GE.AttachEvent("A", h);
            // Removing h without a name takes it off every event: A runs only other, so n is 20,
            // and B, which had only h, adds nothing.
            HF.GE.RemoveHandlers(h);
            HF.GE.RaiseEvent("A");
            HF.GE.RaiseEvent("B");
            Assert.Equal(20, n);

            HF.GE.RemoveEvent("A");
            HF.GE.AttachEvent("B", h);
            // RemoveEvent drops A, and ClearAllEvent then drops B with h attached again, so n
            // stays at 20.
            HF.GE.ClearAllEvent();
            HF.GE.RaiseEvent("A");
            HF.GE.RaiseEvent("B");
            Assert.Equal(20, n);
        }
    }
}
