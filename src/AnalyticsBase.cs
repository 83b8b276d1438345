/*
 * Base for analytics events that go out at most once. Send runs the SendParams hook, builds the
 * subclass's dictionary, adds a "Platform" entry, passes it to Mixpanel.SendEvent under GetName(),
 * and then latches the sent flag.
 */
using UnityEngine;
using System.Collections.Generic;
public abstract class AnalyticsBase : AnalyticsData {
    private bool sent = false;

    string platformString = string.Empty;

    public abstract Dictionary<string, object> GenerateEventDict();
    public abstract void Reset();
    public abstract string GetName();

    public void Send()
    {
        if (!sent)
        {
            SendParams();
            Dictionary<string, object> eventDictionary = GenerateEventDict();
            platformString = "ANDROID";
            // Add throws if the subclass's dictionary already holds a "Platform" key.
            eventDictionary.Add("Platform", platformString);
            Mixpanel.SendEvent(GetName(), eventDictionary);
            sent = true;
        }
    }

    public virtual void SendParams() { }

    public void Block(bool block)
    {
        // Block(true) suppresses any later Send, and Block(false) lets the event be sent again.
        sent = block;
    }
}
