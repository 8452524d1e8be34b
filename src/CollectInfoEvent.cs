using System.Collections.Generic;
using System.Text.Json;

// Analytics: the event name and its key/value pairs (as a JSON object) go to the Java side.
public static class CollectInfoEvent
{
    public static void SendEvent(CollectEventType eventType, params string[] keyValuePairs)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        for (int i = 0; i + 1 < keyValuePairs.Length; i += 2)
        {
            param[keyValuePairs[i]] = keyValuePairs[i + 1];
        }
        AndroidManager.Instance.SendEvent(eventType.ToString(), JsonSerializer.Serialize(param));
    }
}
