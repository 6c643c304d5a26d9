// Stand-in for NGUI's UIButton and EventDelegate: a click (SendMessage("OnClick")) runs the button's onClick delegates while it is active and enabled.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    private string mNormalSprite = string.Empty;

    // The sprite shown in the normal state; a UISprite on the same object shows it too.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value ?? string.Empty;
            if (gameObject != null)
            {
                UISprite sprite = GetComponent<UISprite>();
                if (sprite != null) sprite.spriteName = mNormalSprite;
            }
        }
    }

    // NGUI's camera sends OnClick to the touched object; the host does the same.
    public void OnClick()
    {
        if (gameObject.activeInHierarchy && isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly MonoBehaviour mTarget;
    private readonly string mMethodName;
    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    // Calls target's parameterless method of that name, public or not.
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mMethodName != null)
        {
            if (mTarget == null) return false;   // destroyed or never set
            if (mCallback == null) mCallback = Bind(mTarget, mMethodName);
            if (mCallback == null)
            {
                Debug.Log("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
                return false;
            }
        }
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    // Runs every delegate of the list as it was when the click came; delegates added meanwhile wait for the next one.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null) del.Execute();
        }
    }

    private static Callback Bind(MonoBehaviour target, string methodName)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
            if (method != null && method.ReturnType == typeof(void))
            {
                return (Callback)Delegate.CreateDelegate(typeof(Callback), target, method);
            }
        }
        return null;
    }
}
