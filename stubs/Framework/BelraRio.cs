// Stand-in for the host editor: add-in marking, undoable actions and helpers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BelraRio
{
    /// <summary>Marks a class that the host creates as part of an add-in.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AddInAttribute : Attribute
    {
        public AddInAttribute() { }

        public AddInAttribute(string id)
        {
            ID = id;
        }

        public string ID { get; private set; }
    }

    /// <summary>What a verb did, so that it can be undone and done again.</summary>
    public interface IAction
    {
        bool IsAutomatically { get; }

        void Redo();

        void Undo();
    }

    public abstract class Action : IAction
    {
        /// <summary>An automatic action follows from a change the host made itself; it is not kept for Undo.</summary>
        public virtual bool IsAutomatically
        {
            get { return false; }
        }

        public abstract void Redo();

        public abstract void Undo();
    }

    public static class Helper
    {
        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static void ThrowIf(bool condition, string message)
        {
            if (condition)
                throw new InvalidOperationException(message);
        }

        /// <summary>A deep copy: every object that the source reaches is copied once.</summary>
        public static T Clone<T>(T source)
        {
            return (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object Copy(object source, Dictionary<object, object> copies)
        {
            if (source == null || source is string || source.GetType().IsPrimitive || source.GetType().IsEnum)
                return source;

            object copy;
            if (copies.TryGetValue(source, out copy))
                return copy;

            copy = MemberwiseCloneMethod.Invoke(source, null);
            copies.Add(source, copy);

            Array array = copy as Array;
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Copy(array.GetValue(i), copies), i);
                return copy;
            }

            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(copy, Copy(field.GetValue(source), copies));
            }
            return copy;
        }
    }
}

namespace BelraRio.CSharpExt
{
    public static class ObjectExtensions
    {
        public static T Clone<T>(this T source)
        {
            return Helper.Clone(source);
        }
    }
}
