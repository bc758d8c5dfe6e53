// Stand-in for NGUI's EventDelegate: a callback that is either a C# delegate or a method named on a
// MonoBehaviour target, found by reflection and called with the values of its Parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    /// <summary>One argument: a fixed value, or an object and the name of one of its members.</summary>
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;
        object mValue;

        public Parameter() { }
        public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
        public Parameter(object value) { mValue = value; }

        /// <summary>The member named <c>field</c> of <c>obj</c> where one exists, else obj itself.</summary>
        public object value
        {
            get
            {
                if (mValue != null) return mValue;
                object member = MemberValue();
                return member ?? obj;
            }
            set { mValue = value; }
        }

        object MemberValue()
        {
            if ((object)obj == null || string.IsNullOrEmpty(field)) return null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, flags | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(obj);
                PropertyInfo p = t.GetProperty(field, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(obj, null);
            }
            return null;
        }

        /// <summary>The value as an argument of the given type: the member's value where it fits,
        /// else the object itself, a GameObject's component or a component's GameObject.</summary>
        internal object ValueFor(Type type)
        {
            if (mValue != null) return mValue;
            object member = MemberValue();
            if (member != null && type.IsInstanceOfType(member)) return member;
            object o = obj;
            if (o == null) return member ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            if (o is Component c && type == typeof(GameObject)) return c.gameObject;
            return member ?? o;
        }
    }

    public bool oneShot;

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;
    MethodInfo mMethod;
    Parameter[] mParameters;
    bool mResolved;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCallback = null; mResolved = false; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCallback = null; mResolved = false; }
    }

    /// <summary>One slot per parameter of the target method (null where the method is not found).</summary>
    public Parameter[] parameters
    {
        get { Resolve(); return mParameters; }
    }

    public bool isValid
    {
        get { return mCallback != null || ((object)mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    void Set(Callback call)
    {
        mCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
        mMethod = null;
        mParameters = null;
        mResolved = call != null;
    }

    void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mCallback = null;
        mResolved = false;
    }

    void Resolve()
    {
        if (mResolved) return;
        mResolved = true;
        mMethod = null;
        mParameters = null;
        if ((object)mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(flags))
                if (m.Name == mMethodName) { mMethod = m; break; }
        if (mMethod == null) return;
        ParameterInfo[] infos = mMethod.GetParameters();
        mParameters = new Parameter[infos.Length];
        for (int i = 0; i < infos.Length; i++) mParameters[i] = new Parameter();
    }

    /// <summary>Calls the delegate; false when there is nothing (left) to call.</summary>
    public bool Execute()
    {
        // A target that has been destroyed gets no more calls.
        if ((object)mTarget != null && mTarget == null) return false;
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        Resolve();
        if (mMethod == null)
        {
            if (isValid) Debug.LogError("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType());
            return false;
        }
        ParameterInfo[] infos = mMethod.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            Parameter p = mParameters[i];
            Type type = infos[i].ParameterType;
            args[i] = p != null ? p.ValueFor(type) : (type.IsValueType ? Activator.CreateInstance(type) : null);
        }
        try
        {
            mMethod.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    /// <summary>Two delegates are equal when they name the same method on the same target
    /// (parameters are not compared), or wrap equal C# delegates.</summary>
    public override bool Equals(object other)
    {
        if (other == null) return false;
        if (other is Callback cb) return mCallback != null ? mCallback.Equals(cb) : Equals(new EventDelegate(cb));
        EventDelegate del = other as EventDelegate;
        if (del == null) return false;
        if (ReferenceEquals(this, del)) return true;
        if ((object)mTarget != null || (object)del.mTarget != null)
            return ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
        if (mCallback != null && del.mCallback != null) return mCallback.Equals(del.mCallback);
        return false;
    }

    public override int GetHashCode()
    {
        if ((object)mTarget != null) return mMethodName == null ? 0 : mMethodName.GetHashCode();
        return mCallback != null ? mCallback.GetHashCode() : 0;
    }

    public override string ToString()
    {
        if ((object)mTarget != null) return mTarget.GetType() + "/" + mMethodName;
        return mCallback != null ? mCallback.Method.Name : "[delegate]";
    }

    /// <summary>Runs every delegate in the list; one-shot delegates are taken out after they ran.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del == null) { i++; continue; }
            del.Execute();
            // The call may have changed the list: go on from where this delegate now is.
            if (i >= list.Count) break;
            if (!ReferenceEquals(list[i], del))
            {
                int at = list.IndexOf(del);
                if (at < 0) continue;
                i = at;
            }
            if (del.oneShot) list.RemoveAt(i);
            else i++;
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        if (del != null) list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate existing in list)
            if (existing != null && existing.Equals(callback)) return existing;
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>Adds the delegate unless an equal one is already in the list.</summary>
    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate existing in list)
            if (existing != null && existing.Equals(ev)) return;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        return list.RemoveAll(d => d != null && d.Equals(ev)) > 0;
    }
}
