// Stand-in for the Unity engine: Input (only keys the host presses with Host.PressKey, for one frame), Physics
// (nothing is ever hit), immediate-mode GUI (draws nothing) and the Android device bridge (calls are logged and do nothing; no payment completes).
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        J = 106
    }

    public struct Touch
    {
        public Vector2 position { get { return Vector2.zero; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        /// <summary>
        /// GetKey stays false even on the frame a key is pressed, unlike Unity, where GetKey is
        /// also true on any frame GetKeyDown is.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static Touch GetTouch(int index) { return new Touch(); }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return new Collider[0];
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ") ignored");
        }

        // A Java object field is a blank object of its own; any other field is its default value.
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Debug.Log("AndroidJavaObject " + className + "." + fieldName + " read");
            if (typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(FieldType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
