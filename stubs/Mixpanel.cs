/*
 * Plain stand-in for the Mixpanel analytics service: each event that would be sent to the service
 * is written as one log line with its name and properties, e.g.
 * "Mixpanel: Round Data {Round Number=1, Platform=ANDROID}". Nothing leaves the machine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Mixpanel
{
    public static void SendEvent(string eventName, Dictionary<string, object> properties)
    {
        List<string> parts = new List<string>();
        if (properties != null)
        {
            foreach (KeyValuePair<string, object> p in properties)
            {
                parts.Add(p.Key + "=" + (p.Value == null ? "null" : Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            }
        }
        Debug.Log("Mixpanel: " + eventName + " {" + string.Join(", ", parts) + "}");
    }
}
