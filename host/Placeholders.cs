// Gives every serialized field of the game's scripts that is still unset a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Fills the still-unset serialized fields of the game's own scripts so the hand-built scenes
    /// can run. Fill walks every such script under a root, inactive ones included. FillScript fills
    /// one script, then gives each of its Animation fields every AnimationClip the script holds.
    /// Fields picks the serialized fields, and FillFields tests each for null and recurses into
    /// serializable classes and their arrays. Make builds the blank value: a child object or
    /// component under the script's GameObject, a named empty asset or a new instance; a new
    /// component that is itself a game script is filled in turn.
    /// </summary>
    public static class Placeholders
    {
        // Fills every game script under root; each Animation gets the clips its script names.
        public static void Fill(GameObject root)
        {
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
                if (b.GetType().Assembly == typeof(GameManager).Assembly)
                    FillScript(b);
            // Runs after the scripts, so an Animation that Make added for a script field also gets
            // a clip named after its GameObject when it has none.
            foreach (Animation a in root.GetComponentsInChildren<Animation>(true))
                if (a.clip == null)
                    a.clip = Scenes.Asset<AnimationClip>(a.name);
        }

        static void FillScript(MonoBehaviour b)
        {
            FillFields(b, b.GetType(), b.gameObject);
            List<AnimationClip> clips = new List<AnimationClip>();
            foreach (FieldInfo f in Fields(b.GetType()))
                if (f.GetValue(b) is AnimationClip clip)
                    clips.Add(clip);
            foreach (FieldInfo f in Fields(b.GetType()))
                if (f.GetValue(b) is Animation anim)
                    foreach (AnimationClip clip in clips)
                        anim.AddClip(clip, clip.name);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Stops at MonoBehaviour or object, so engine base fields are never listed; readonly
            // fields, NonSerialized fields and private fields without SerializeField are skipped.
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        yield return f;
        }

        static void FillFields(object target, Type type, GameObject owner)
        {
            foreach (FieldInfo f in Fields(type))
            {
                object value = f.GetValue(target);
                // Unity objects use the engine's overloaded ==, which also treats destroyed
                // objects as null; other values use a plain null test.
                if (value is Object o ? o == null : value == null)
                    f.SetValue(target, value = Make(f.FieldType, f.Name, owner));
                if (value is Array array)
                    foreach (object item in array)
                        if (item != null && !(item is Object) && item.GetType().IsDefined(typeof(SerializableAttribute), false))
                            FillFields(item, item.GetType(), owner);
                // Nested serializable classes are filled field by field with the same owner, so
                // their objects also become children of the script's GameObject.
                if (value != null && !(value is Object) && !(value is Array) && !(value is string) && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false))
                    FillFields(value, f.FieldType, owner);
            }
        }

        static object Make(Type t, string name, GameObject owner)
        {
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (t == typeof(GameObject))
                return Scenes.Child(owner, name);
            if (t == typeof(Transform))
                return Scenes.Child(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                Component c = Scenes.Child(owner, name).AddComponent(t);
                if (c is MonoBehaviour b && t.Assembly == typeof(GameManager).Assembly)
                    FillScript(b);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
                return Scenes.Asset(t, name);
            // Strings and classes without a parameterless constructor stay null.
            if (t.IsClass && t != typeof(string) && t.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(t);
            return null;
        }
    }
}
