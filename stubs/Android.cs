// Stand-in for the Android native SDK behind UnityEngine.AndroidJavaClass/AndroidJavaObject: the device,
// its real-name and age service and its ads. Each call is recorded and printed; replies come as the SDK
// sends them, by a message to the object "AndroidObj". It never passes the anti-addiction gate by itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Empty text means verified / adult. Only a test's own call changes these.
        internal static string realNameAnswer = "not verified", adultAnswer = "minor";
        internal static readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName);
            Debug.Log("[native] " + methodName + " " + string.Join(" ", args));
            switch (methodName)
            {
                case "IsRealName":
                    Host.SendMessage("AndroidObj", "IsRealNameSuccess", realNameAnswer);
                    break;
                case "IsAdult":
                    Host.SendMessage("AndroidObj", "AdultCallBack", adultAnswer);
                    break;
                case "GameVideo1": // the video ran to its end
                    Host.SendMessage("AndroidObj", "AdSuccessCallBack", (string)args[0]);
                    break;
                case "QuitGame":
                    Host.quit = true;
                    break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : new() => new T();
    }
}
