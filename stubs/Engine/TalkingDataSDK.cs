// Stand-in for the TalkingData game analytics SDK (TalkingData): events are written as
// one Debug.Log line each; nothing is sent anywhere.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TalkingData
{
    public static class TalkingDataGA
    {
        public static void OnEvent(string eventId, Dictionary<string, object> data)
        {
            string fields = data == null ? string.Empty : string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("TalkingData event " + eventId + " {" + fields + "}");
        }
    }
}
