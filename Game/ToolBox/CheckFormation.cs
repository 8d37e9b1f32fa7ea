/*
 * Static helpers that report whether a string converts to int, float or long. Each one attempts
 * the conversion and returns false if any exception is thrown.
 */
using UnityEngine;
using System;
namespace ToolBox{
    public class CheckFormation : MonoBehaviour {

        public static bool CheckInt(string p_str) {
            try {
                // Convert returns 0 for a null string, so null passes. Text beyond the int range,
                // such as "3000000000", fails here but passes CheckLong.
                Convert.ToInt32(p_str);
                return true;
            } catch {
                return false;
            }
        }

        public static bool CheckFloat(string p_str) {
            try {
                // Parsing follows the current culture, so whether "1.5" or "1,5" passes depends on
                // the device settings.
                Convert.ToSingle(p_str);
                return true;
            } catch {
                return false;
            }
        }

        public static bool CheckLong(string p_str) {
            try {
                Convert.ToInt64(p_str);
                return true;
            } catch {
                return false;
            }
        }
    }
}
