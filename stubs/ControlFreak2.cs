// Stand-in for Control Freak 2's input layer: a key is down while the host holds it.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
    }
}
