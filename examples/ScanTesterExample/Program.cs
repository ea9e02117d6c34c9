/*
 * Drives the control's events from the console. Main subscribes a printing handler to every event
 * through control.Events. It then builds a table that maps each event name to two actions: one
 * fires that event on the advised sinks and the other removes its handler. Main then reads
 * standard input until it ends: a line "remove X" removes X's handler, and any other line names an
 * event with an optional argument after the first space. FireKeyPress raises OnKeyPress on a local
 * key and prints the value the handlers leave in it.
 */
namespace ScanTesterExample {
    using System;
    using System.Collections.Generic;
    using ScanTesterProj;
    using Stubs;
    
    
    /// <summary>
    /// Adds a handler to each event of the control, then reads lines from standard input:
    /// "&lt;event name&gt; [argument]" fires that event, "remove &lt;event name&gt;" removes its handler.
    /// </summary>
    internal static class Program {
        
        /// <summary>
        /// Each handler prints the event name and its argument, so the output shows which
        /// subscriptions are still advised whenever an event is fired.
        /// </summary>
        private static void OnActivate() { Console.WriteLine("OnActivate"); }
        private static void OnClick() { Console.WriteLine("OnClick"); }
        private static void OnCreate() { Console.WriteLine("OnCreate"); }
        private static void OnDblClick() { Console.WriteLine("OnDblClick"); }
        private static void OnDestroy() { Console.WriteLine("OnDestroy"); }
        private static void OnDeactivate() { Console.WriteLine("OnDeactivate"); }
        private static void OnPaint() { Console.WriteLine("OnPaint"); }
        private static void OnDataUpdated() { Console.WriteLine("OnDataUpdated"); }
        private static void OnProgressUpdated(int a) { Console.WriteLine("OnProgressUpdated " + a); }
        private static void OnNewStatus(string a) { Console.WriteLine("OnNewStatus " + a); }
        private static void OnHelpURLUpdated(string a) { Console.WriteLine("OnHelpURLUpdated " + a); }
        private static void OnFirmwareProgressUpdated(int a) { Console.WriteLine("OnFirmwareProgressUpdated " + a); }
        private static void OnFirmwareLoaded(string a) { Console.WriteLine("OnFirmwareLoaded " + a); }
        private static void OnFirmwareSaved(string a) { Console.WriteLine("OnFirmwareSaved " + a); }
        
        /// <summary>
        /// Prints the key code and hands the control back its upper-case letter.
        /// </summary>
        private static void OnKeyPress(ref short a) {
            Console.WriteLine("OnKeyPress " + a);
            // Casts the code to a char, upper-cases it with invariant rules and casts it back, so
            // 97 becomes 65, while a code with no upper-case form comes back unchanged.
            a = ((short)(char.ToUpperInvariant((char)(a))));
        }
        
        private static void Main() {
            // Events is built once per control and cached, so the same provider object serves
            // every add and remove below.
            ScanTesterX control = new ScanTesterX();
            IScanTesterXEvents_Event events = control.Events;
            // Each method group makes a new delegate here and again in the remove actions; the
            // tests show a remove with a fresh delegate for the same method still matches.
            events.add_OnActivate(OnActivate);
            events.add_OnClick(OnClick);
            events.add_OnCreate(OnCreate);
            events.add_OnDblClick(OnDblClick);
            events.add_OnDestroy(OnDestroy);
            events.add_OnDeactivate(OnDeactivate);
            events.add_OnKeyPress(OnKeyPress);
            events.add_OnPaint(OnPaint);
            events.add_OnDataUpdated(OnDataUpdated);
            events.add_OnProgressUpdated(OnProgressUpdated);
            events.add_OnNewStatus(OnNewStatus);
            events.add_OnHelpURLUpdated(OnHelpURLUpdated);
            events.add_OnFirmwareProgressUpdated(OnFirmwareProgressUpdated);
            events.add_OnFirmwareLoaded(OnFirmwareLoaded);
            events.add_OnFirmwareSaved(OnFirmwareSaved);
            
            // Each event by name: how the control fires it with the argument of the line, and how
            // its handler is removed.
            Dictionary<string, (Action<string> Fire, Action Remove)> byName = new Dictionary<string, (Action<string> Fire, Action Remove)> {
                { "OnActivate", (a => control.Fire(sink => sink.OnActivate()), () => events.remove_OnActivate(OnActivate)) },
                { "OnClick", (a => control.Fire(sink => sink.OnClick()), () => events.remove_OnClick(OnClick)) },
                { "OnCreate", (a => control.Fire(sink => sink.OnCreate()), () => events.remove_OnCreate(OnCreate)) },
                { "OnDblClick", (a => control.Fire(sink => sink.OnDblClick()), () => events.remove_OnDblClick(OnDblClick)) },
                { "OnDestroy", (a => control.Fire(sink => sink.OnDestroy()), () => events.remove_OnDestroy(OnDestroy)) },
                { "OnDeactivate", (a => control.Fire(sink => sink.OnDeactivate()), () => events.remove_OnDeactivate(OnDeactivate)) },
                { "OnKeyPress", (a => FireKeyPress(control, short.Parse(a)), () => events.remove_OnKeyPress(OnKeyPress)) },
                { "OnPaint", (a => control.Fire(sink => sink.OnPaint()), () => events.remove_OnPaint(OnPaint)) },
                { "OnDataUpdated", (a => control.Fire(sink => sink.OnDataUpdated()), () => events.remove_OnDataUpdated(OnDataUpdated)) },
                { "OnProgressUpdated", (a => control.Fire(sink => sink.OnProgressUpdated(int.Parse(a))), () => events.remove_OnProgressUpdated(OnProgressUpdated)) },
                { "OnNewStatus", (a => control.Fire(sink => sink.OnNewStatus(a)), () => events.remove_OnNewStatus(OnNewStatus)) },
                { "OnHelpURLUpdated", (a => control.Fire(sink => sink.OnHelpURLUpdated(a)), () => events.remove_OnHelpURLUpdated(OnHelpURLUpdated)) },
                { "OnFirmwareProgressUpdated", (a => control.Fire(sink => sink.OnFirmwareProgressUpdated(int.Parse(a))), () => events.remove_OnFirmwareProgressUpdated(OnFirmwareProgressUpdated)) },
                { "OnFirmwareLoaded", (a => control.Fire(sink => sink.OnFirmwareLoaded(a)), () => events.remove_OnFirmwareLoaded(OnFirmwareLoaded)) },
                { "OnFirmwareSaved", (a => control.Fire(sink => sink.OnFirmwareSaved(a)), () => events.remove_OnFirmwareSaved(OnFirmwareSaved)) },
            };
            
            string line;
            // The loop ends only when ReadLine returns null at the end of input; an empty line
            // splits to one empty word and is reported as an unknown event.
            while (((line = Console.ReadLine()) != null)) {
                // Splits at the first space only, so "OnNewStatus ready to go" keeps "ready to go"
                // as the single argument.
                string[] words = line.Split(new char[] { ' ' }, 2);
                // "remove" with nothing after it is not a removal: it is looked up as an event
                // name and reported unknown.
                bool remove = ((words[0] == "remove") && (words.Length == 2));
                string name = remove ? words[1] : words[0];
                if (!byName.ContainsKey(name)) {
                    Console.WriteLine("unknown event: " + name);
                }
                else if (remove) {
                    byName[name].Remove();
                }
                else {
                    // A line with no argument passes null: argument-free events ignore it, and
                    // string events receive null. int.Parse runs inside the per-sink lambda, so it
                    // only runs, and can only throw on null or non-numeric text, while a sink is
                    // advised. short.Parse for OnKeyPress runs before Fire, so it throws either
                    // way.
                    byName[name].Fire(words.Length == 2 ? words[1] : null);
                }
            }
        }
        
        private static void FireKeyPress(ScanTesterX control, short key) {
            // The lambda captures key, so the ref refers to that captured variable: each sink sees
            // the value the previous one left, and the next line prints the last one.
            control.Fire(sink => sink.OnKeyPress(ref key));
            Console.WriteLine("key code back at the control: " + key);
        }
    }
}
