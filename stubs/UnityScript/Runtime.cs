// Stand-in for UnityScript's runtime (UnityScript.Lang) and Boo's runtime (Boo.Lang.Runtime), which
// no registry serves: the growable Array and the late-bound calls that converted UnityScript uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable, untyped array.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }
        public Array(params object[] values) { items.AddRange(values); }
        public Array(IEnumerable values) { foreach (var v in values) items.Add(v); }

        public static implicit operator Array(System.Array values) => new Array((IEnumerable)values);

        /// <summary>
        /// Read-only here; UnityScript's Array also lets length be set to resize the array.
        /// </summary>
        public int length => items.Count;

        /// <summary>Setting past the end grows the array to fit.</summary>
        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public int Push(object value) { items.Add(value); return items.Count; }
        public int push(object value) => Push(value);
        public void Add(object value) => items.Add(value);
        public void RemoveAt(int index) => items.RemoveAt(index);

        public System.Array ToBuiltin(Type type)
        {
            var result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
            return result;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public static class UnityRuntimeServices
    {
        public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

        /// <summary>A member by name; on a GameObject or Component that has none, its component of that type name.</summary>
        public static object GetProperty(object target, string name)
        {
            var type = target.GetType();
            var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property != null) return property.GetValue(target);
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
            if (field != null) return field.GetValue(target);
            var componentType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            if (componentType != null && target is Component c) return c.GetComponent(componentType);
            if (componentType != null && target is GameObject go) return go.GetComponent(componentType);
            throw new MissingMemberException(type.FullName, name);
        }

        /// <summary>Calls a method by name; an IEnumerator result is started as a coroutine on the target.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null) throw new MissingMethodException(target.GetType().FullName, name);
            var ps = method.GetParameters();
            var result = method.Invoke(target, args.Select((a, i) => Boo.Lang.Runtime.RuntimeServices.Coerce(a, ps[i].ParameterType)).ToArray());
            if (result is IEnumerator routine && target is MonoBehaviour mb && scriptBaseType.IsInstanceOfType(mb))
                return mb.StartCoroutine_Auto(routine);
            return result;
        }

        public static IEnumerator GetEnumerator(object obj) => obj as IEnumerator ?? ((IEnumerable)obj).GetEnumerator();

        public static void Update(IEnumerator e, object newValue) { }

        /// <summary>Writes back values of value types that were changed through a late-bound member.</summary>
        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (var change in changes) change.Propagate();
        }

        public abstract class ValueTypeChange
        {
            internal abstract void Propagate();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            readonly object target, value;
            readonly string member;
            public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
            internal override void Propagate()
            {
                if (value is ValueType) Boo.Lang.Runtime.RuntimeServices.SetProperty(target, member, value);
            }
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        public static string op_Addition(object lhs, string rhs) => lhs + rhs;

        public static bool ToBool(object value) => value is bool b ? b : value is UnityEngine.Object o ? (bool)o : value != null;

        public static bool EqualityOperator(object lhs, object rhs) => lhs == null ? rhs == null : lhs.Equals(rhs);

        public static object SetProperty(object target, string name, object value)
        {
            var type = target.GetType();
            var property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property != null) property.SetValue(target, Coerce(value, property.PropertyType));
            else
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public) ?? throw new MissingMemberException(type.FullName, name);
                field.SetValue(target, Coerce(value, field.FieldType));
            }
            return value;
        }

        public static object Coerce(object value, Type toType) =>
            value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

        public static int UnboxInt32(object value) => Convert.ToInt32(value);
    }
}
