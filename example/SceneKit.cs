/*
 * Builds scene objects as the engine's loader would, through shared static state: each parentless
 * object made by Obj starts inactive and is queued in roots, and Activate later switches the
 * queued roots on together. Prefab puts templates under one holder root that Activate skips, so
 * they stay inactive while being active themselves. Set and Add fill fields by name through
 * reflection, converting the given values to each field's type. Build a scene and set its fields
 * first, then call Activate.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// What the engine's scene loader does for the example scenes: makes the objects inactive, sets their
// serialized fields by name, then activates the roots so that Awake and Start see the fields.
public static class SceneKit
{
    /// <summary>
    /// Roots queued since the last Activate; Activate empties it.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// The current scene's template holder; Activate resets it so the next scene's first Prefab
    /// call makes a new holder.
    /// </summary>
    static GameObject prefabs;

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        // A root is made inactive so that no Awake runs under it before its fields are set.
        if (parent == null)
        {
            obj.SetActive(false);
            roots.Add(obj);
        }
        else
        {
            // Passing false keeps the given coordinates local to the parent.
            obj.transform.SetParent(parent, false);
        }
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        return Obj(name, parent.transform, x, y, z);
    }

    // A child that starts inactive (the code shows it).
    public static GameObject Inactive(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject obj = Obj(name, parent, x, y);
        obj.SetActive(false);
        return obj;
    }

    // Activates every root made since the last call (the scene is loaded).
    public static void Activate()
    {
        // Copy and clear first, so any root made while these activate is queued for the next
        // Activate rather than changing this loop.
        GameObject[] made = roots.ToArray();
        roots.Clear();
        foreach (GameObject root in made)
        {
            // Destroyed roots compare equal to null and are skipped, as is the template holder.
            if (root != null && root != prefabs)
            {
                root.SetActive(true);
            }
        }
        prefabs = null;
    }

    // A prefab that the code instantiates: active itself, under a holder that stays inactive.
    public static GameObject Prefab(string name)
    {
        if (prefabs == null)
        {
            prefabs = Obj("Prefabs");
        }
        return Obj(name, prefabs.transform);
    }

    // Sets fields by name, public or private, on the class or its bases.
    public static T Set<T>(this T target, params object[] namesAndValues)
    {
        // Arguments come in name and value pairs, e.g. Set("damage", 100f); an odd count fails on
        // namesAndValues[i + 1], and a non-string name fails the cast.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            string name = (string)namesAndValues[i];
            FieldInfo field = Field(target.GetType(), name);
            if (field == null)
            {
                throw new ArgumentException(target.GetType().Name + " has no field " + name);
            }
            field.SetValue(target, Convert(namesAndValues[i + 1], field.FieldType));
        }
        return target;
    }

    public static object Get(object target, string name)
    {
        // A missing field makes Field return null, so this throws NullReferenceException.
        return Field(target.GetType(), name).GetValue(target);
    }

    static FieldInfo Field(Type type, string name)
    {
        // Fields are searched one declaring type at a time (DeclaredOnly), so private fields of
        // base classes are found too; the most derived declaration wins.
        for (; type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                return field;
            }
        }
        return null;
    }

    // Arrays given as object[] and lists are converted to the field's element type.
    static object Convert(object value, Type type)
    {
        // e.g. object[] { a, b } of GameObjects for a Transform[] field becomes a Transform[] of
        // their Transforms; an array already of the field's type is kept as is.
        if (value is Array array && type.IsArray && !type.IsInstanceOfType(value))
        {
            Array converted = Array.CreateInstance(type.GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                converted.SetValue(Convert(array.GetValue(i), type.GetElementType()), i);
            }
            return converted;
        }
        if (value is Array items && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
            foreach (object item in items)
            {
                list.Add(Convert(item, type.GetGenericArguments()[0]));
            }
            return list;
        }
        // A GameObject given for a component field is replaced by its component of that type, or
        // null if it has none.
        if (value is GameObject obj && typeof(Component).IsAssignableFrom(type))
        {
            return obj.GetComponent(type);
        }
        // An int such as 1 << Layers.Enemy becomes the LayerMask with that value.
        if (value is int mask && type == typeof(LayerMask))
        {
            return (LayerMask)mask;
        }
        return value;
    }

    public static T Add<T>(this GameObject obj, params object[] namesAndValues) where T : Component
    {
        return obj.AddComponent<T>().Set(namesAndValues);
    }

    public static BoxCollider Box(this GameObject obj, float width, float height)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 0);
        return box;
    }

    public static TextMesh Text(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        TextMesh mesh = Obj(name, parent, x, y).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    public static Camera Camera(string name, float x, float y, float size, int mask, float depth, string tag = "Untagged")
    {
        // The cast picks the Transform overload; the camera is a root, so it starts inactive until
        // Activate, and sits at z = -10.
        GameObject obj = Obj(name, (Transform)null, x, y, -10);
        obj.tag = tag;
        Camera camera = obj.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = size;
        camera.cullingMask = mask;
        camera.depth = depth;
        return camera;
    }

    // Blank placeholder art.
    public static Sprite Sprite(int height = 64)
    {
        Texture2D texture = new Texture2D(height, height);
        return UnityEngine.Sprite.Create(texture, new Rect(0, 0, height, height), new Vector2(0.5f, 0.5f));
    }

    public static AudioClip Clip(string name, float length = 0.5f)
    {
        return AudioClip.HostCreate(name, length);
    }
}
