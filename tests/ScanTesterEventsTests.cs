/*
 * Tests how handlers added through ScanTesterX.Events reach, or stop reaching, the sinks that the
 * control raises events on. xUnit builds the class per test, so each test gets a new control and
 * an empty calls list. Handlers append to calls, and the assertions compare that list after
 * control.Fire. SinksAdvised counts the sinks that are advised now, so the tests can check that
 * removing handlers or disposing the provider unadvises them.
 */
namespace Tests {
    using System;
    using System.Collections.Generic;
    using ScanTesterProj;
    using Stubs;
    using Xunit;
    
    
    /// <summary>
    /// The events of the control, through the provider that ComEventInterface joins to the stand-in.
    /// </summary>
    public class ScanTesterEventsTests {
        
        private readonly ScanTesterX control = new ScanTesterX();
        
        private readonly List<string> calls = new List<string>();
        
        private void Click() { calls.Add("Click"); }
        
        private void OtherClick() { calls.Add("OtherClick"); }
        
        private int SinksAdvised() {
            int count = 0;
            // The lambda ignores the sink and raises no event, so no handler runs and calls stays
            // as it was.
            control.Fire(sink => count++);
            return count;
        }
        
        [Fact]
        public void EachEventReachesItsHandlerWithItsArgument() {
            IScanTesterXEvents_Event events = control.Events;
            events.add_OnActivate(() => calls.Add("OnActivate"));
            events.add_OnClick(() => calls.Add("OnClick"));
            events.add_OnCreate(() => calls.Add("OnCreate"));
            events.add_OnDblClick(() => calls.Add("OnDblClick"));
            events.add_OnDestroy(() => calls.Add("OnDestroy"));
            events.add_OnDeactivate(() => calls.Add("OnDeactivate"));
            // Records the incoming key and writes 65 back through the ref parameter; the test
            // reads it from key after Fire.
            events.add_OnKeyPress((ref short a) => { calls.Add("OnKeyPress " + a); a = 65; });
            events.add_OnPaint(() => calls.Add("OnPaint"));
            events.add_OnDataUpdated(() => calls.Add("OnDataUpdated"));
            events.add_OnProgressUpdated(a => calls.Add("OnProgressUpdated " + a));
            events.add_OnNewStatus(a => calls.Add("OnNewStatus " + a));
            events.add_OnHelpURLUpdated(a => calls.Add("OnHelpURLUpdated " + a));
            events.add_OnFirmwareProgressUpdated(a => calls.Add("OnFirmwareProgressUpdated " + a));
            events.add_OnFirmwareLoaded(a => calls.Add("OnFirmwareLoaded " + a));
            events.add_OnFirmwareSaved(a => calls.Add("OnFirmwareSaved " + a));
            
            // key is captured by the OnKeyPress lambda below, so after Fire it holds whatever the
            // handler wrote.
            short key = 97;
            control.Fire(sink => sink.OnActivate());
            control.Fire(sink => sink.OnClick());
            control.Fire(sink => sink.OnCreate());
            control.Fire(sink => sink.OnDblClick());
            control.Fire(sink => sink.OnDestroy());
            control.Fire(sink => sink.OnDeactivate());
            control.Fire(sink => sink.OnKeyPress(ref key));
            control.Fire(sink => sink.OnPaint());
            control.Fire(sink => sink.OnDataUpdated());
            control.Fire(sink => sink.OnProgressUpdated(40));
            control.Fire(sink => sink.OnNewStatus("ready"));
            control.Fire(sink => sink.OnHelpURLUpdated("help.html"));
            control.Fire(sink => sink.OnFirmwareProgressUpdated(75));
            control.Fire(sink => sink.OnFirmwareLoaded("a.bin"));
            control.Fire(sink => sink.OnFirmwareSaved("b.bin"));
            
            // Each event fired once yields exactly one entry, so no handler runs for another
            // event's sink, and every argument arrives unchanged.
            Assert.Equal(new[] { "OnActivate", "OnClick", "OnCreate", "OnDblClick", "OnDestroy", "OnDeactivate",
                "OnKeyPress 97", "OnPaint", "OnDataUpdated", "OnProgressUpdated 40", "OnNewStatus ready",
                "OnHelpURLUpdated help.html", "OnFirmwareProgressUpdated 75", "OnFirmwareLoaded a.bin",
                "OnFirmwareSaved b.bin" }, calls);
            Assert.Equal(65, key);
        }
        
        [Fact]
        public void HandlerAddedTwiceIsCalledTwiceAndNeedsTwoRemoves() {
            control.Events.add_OnClick(Click);
            control.Events.add_OnClick(Click);
            control.Fire(sink => sink.OnClick());
            Assert.Equal(new[] { "Click", "Click" }, calls);
            
            control.Events.remove_OnClick(Click);
            control.Fire(sink => sink.OnClick());
            // The count is 3: the two earlier entries plus one call, because one remove took off
            // only one of the two subscriptions.
            Assert.Equal(3, calls.Count);
            
            control.Events.remove_OnClick(Click);
            control.Fire(sink => sink.OnClick());
            // After the second remove no call is added, so both subscriptions are gone.
            Assert.Equal(3, calls.Count);
        }
        
        [Fact]
        public void RemoveTakesOffOnlyThatEventsSubscriptionOfThatHandler() {
            control.Events.add_OnClick(Click);
            control.Events.add_OnDblClick(Click);
            control.Events.add_OnClick(OtherClick);
            
            control.Events.remove_OnClick(Click);
            control.Fire(sink => sink.OnClick());
            control.Fire(sink => sink.OnDblClick());
            
            // The order follows the Fire calls: OnClick reaches only OtherClick, and Click stays
            // subscribed to OnDblClick after its OnClick removal.
            Assert.Equal(new[] { "OtherClick", "Click" }, calls);
        }
        
        [Fact]
        public void RemovingAHandlerNeverAddedChangesNothing() {
            control.Events.remove_OnClick(Click);
            control.Events.add_OnClick(OtherClick);
            control.Events.remove_OnClick(Click);
            control.Events.remove_OnDblClick(OtherClick);
            
            control.Fire(sink => sink.OnClick());
            
            Assert.Equal(new[] { "OtherClick" }, calls);
            // There is one sink, for OtherClick: the stray removes neither added a sink nor took
            // one away.
            Assert.Equal(1, SinksAdvised());
        }
        
        [Fact]
        public void DisposingTheProviderUnadvisesEverySubscription() {
            control.Events.add_OnClick(Click);
            control.Events.add_OnDblClick(OtherClick);
            
            ((IDisposable)control.Events).Dispose();
            control.Fire(sink => sink.OnClick());
            
            // Dispose unadvised both subscriptions, so no handler runs and no sink remains.
            Assert.Empty(calls);
            Assert.Equal(0, SinksAdvised());
        }
        
        [Fact]
        public void LastRemoveReleasesTheConnectionAndALaterAddFindsItAgain() {
            control.Events.add_OnClick(Click);
            control.Events.remove_OnClick(Click);
            // No sink is left after the last remove, so the connection is released rather than
            // left with an idle sink.
            Assert.Equal(0, SinksAdvised());
            
            control.Events.add_OnClick(OtherClick);
            control.Fire(sink => sink.OnClick());
            
            Assert.Equal(new[] { "OtherClick" }, calls);
            // A later add advises again, and its handler receives the event.
            Assert.Equal(1, SinksAdvised());
        }
    }
}
