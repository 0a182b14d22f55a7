// Stand-in for the Umeng analytics SDK (Umeng): no service is reached; it prints what it would send.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Umeng: 统计开始 appKey=" + appKey + " channel=" + channelId);
        }

        public static void Event(string eventId)
        {
            Debug.Log("Umeng: 事件 " + eventId);
        }
    }
}
