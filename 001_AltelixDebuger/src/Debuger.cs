/*
 * Formats a warning and writes it to Unity's console unless the static switch is off.
 */
using UnityEngine;

namespace Altelix.Debuger
{
    public class Debuger
    {
        public static bool enableLog = true;
        

        public static void LogWarning(string str, params object[] args) {
            if (!enableLog) {
                return;
            }
            // Placeholders such as {0} in str are filled from args before logging.
            str = string.Format(str, args);
            Debug.LogWarning(str);
        }

    }

}
