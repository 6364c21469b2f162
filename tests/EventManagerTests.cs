/*
 * Checks EventManager's per-key listener lists. Listeners added under a key run in the order added
 * on each trigger, and DelEvent removes just the one given. A key already holding one callback
 * signature refuses a listener of another and prints an error to the console. Console output is
 * captured in a StringWriter and restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Job 19: the event bus adds, triggers and removes listeners.
public class EventManagerTests
{
    [Fact]
    public void ListenersGetTheirTriggersUntilRemovedAndAnotherTypeIsRefused()
    {
        // Clears the engine state that earlier tests left in statics.
        StandIn.Reset();
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            var got = new List<string>();
            var first = new GameObject("EventManager").AddComponent<EventManager>();
            // Held in a variable so DelEvent gets this same delegate; a newly written lambda would
            // be a different method and would not match.
            EventManager.CallBack a = () => got.Add("a");
            first.AddEvent(EventKey.EventNone, a);
            first.AddEvent(EventKey.EventNone, () => got.Add("b"));
            first.AddEvent<int>(EventKey.EventLanguageChange, x => got.Add("one " + x));
            first.TriggerEvent(EventKey.EventNone);
            first.DelEvent(EventKey.EventNone, a);
            first.TriggerEvent(EventKey.EventNone);
            first.TriggerEvent(EventKey.EventLanguageChange, 5);
            // Trace: the first trigger runs a then b, the second only b after a's removal, then
            // the int trigger gives "one 5".
            Assert.Equal(new[] { "a", "b", "b", "one 5" }, got);

            got.Clear();
            var second = new GameObject("EventManager2").AddComponent<EventManager>();
            second.AddEvent<int, string>(EventKey.EventNone, (x, y) => got.Add("two " + x + y));
            second.AddEvent<int, string, bool>(EventKey.EventLanguageChange, (x, y, z) => got.Add("three " + x + y + z));
            Assert.DoesNotContain("Error:", log.ToString());
            // The key already holds an <int, string, bool> listener, so this <int> one is rejected
            // with the logged error.
            second.AddEvent<int>(EventKey.EventLanguageChange, x => got.Add("refused " + x));
            Assert.Contains("Error: callBack type is error", log.ToString());
            second.TriggerEvent(EventKey.EventNone, 1, "x");
            second.TriggerEvent(EventKey.EventLanguageChange, 2, "y", true);
            // Nothing is added: the refused listener was never stored, and the key's
            // three-argument listener does not take a single int.
            second.TriggerEvent(EventKey.EventLanguageChange, 3);
            Assert.Equal(new[] { "two 1x", "three 2yTrue" }, got);
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
