// Stands in for the Java class com.unity3d.player.UnityPlayer, which AdSDK reaches through
// AndroidJavaClass for currentActivity and which the ad proxy uses to message the game.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        private static AndroidJavaObject activity;

        /// <summary>
        /// The activity handed to the ad proxy; created on first read, once this type is loaded.
        /// </summary>
        public static AndroidJavaObject currentActivity
        {
            get
            {
                if (activity == null)
                {
                    activity = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
                }
                return activity;
            }
        }

        /// <summary>
        /// Sends the message to the GameObject with that name.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }
}
