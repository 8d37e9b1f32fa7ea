// The part of a Unity scene file the Player and the tests need: objects holding the game's real scripts,
// with every serialized field the scene would set filled in. A field the scene sets to an object that is
// only layout or art gets a blank placeholder child named after the field; a field typed as a script gets
// a child holding that script, filled the same way (to a few levels). Objects are built inactive and
// switched on by the caller, so each script's Awake sees its fields set, as when Unity loads a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
    // An inactive object (under parent, if given) holding the scripts, their fields filled.
    public static GameObject Build(string name, GameObject parent, params Type[] scripts)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
            go.transform.parent = parent.transform;
        Add(go, scripts);
        return go;
    }

    // Adds the scripts to go, their fields filled; returns the first.
    public static Component Add(GameObject go, params Type[] scripts)
    {
        Component first = null;
        foreach (Type script in scripts)
        {
            Component c = go.AddComponent(script);
            Fill(c, 3);
            first = first ?? c;
        }
        return first;
    }

    // The named children a script finds by path (a prefab's or scene's layout): each node is "a/b/c", or
    // "a/b/c:UILabel,TweenAlpha" with the components it carries; missing objects are added active.
    public static void Layout(GameObject root, params string[] nodes)
    {
        foreach (string node in nodes)
        {
            string[] parts = node.Split(':');
            Transform t = root.transform;
            foreach (string name in parts[0].Split('/'))
            {
                Transform child = t.Find(name);
                if (child == null)
                    (child = Scene.Build(name, t.gameObject).transform).gameObject.SetActive(true);
                t = child;
            }
            t.gameObject.SetActive(true);
            if (parts.Length > 1)
            {
                foreach (string type in parts[1].Split(','))
                {
                    Type script = typeof(Global).Assembly.GetType(type) ?? typeof(Object).Assembly.GetType("UnityEngine." + type);
                    if (!Array.Exists(t.gameObject.GetComponents<Component>(), script.IsInstanceOfType))
                        Add(t.gameObject, script);
                }
            }
        }
    }

    // Sets every serialized field of c that is still null, as a scene would.
    public static void Fill(Component c, int depth)
    {
        for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null)
                    continue;
                object value = Placeholder(f.FieldType, f.Name, c.gameObject, depth);
                if (value != null)
                    f.SetValue(c, value);
            }
        }
    }

    static object Placeholder(Type type, string name, GameObject owner, int depth)
    {
        if (type == typeof(string))
            return "";
        if (type.IsArray)
            return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            return Activator.CreateInstance(type);
        if (type == typeof(AudioClip) || type == typeof(Texture) || type == typeof(Texture2D))
            return Resources.Load(name, type);
        if (type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
            return null;
        var child = new GameObject(name);
        child.transform.parent = owner.transform;
        if (type == typeof(GameObject))
            return child;
        if (type == typeof(Transform))
            return child.transform;
        Component component = child.AddComponent(type);
        if (depth > 0)
            Fill(component, depth - 1);
        return component;
    }
}
