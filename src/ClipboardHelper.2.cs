/*
 * Reads and writes the system clipboard text through GUIUtility's non-public static property
 * systemCopyBuffer, reached by reflection. The PropertyInfo is looked up once, cached in a static
 * field and shared by both accessors of clipBoard.
 */
using System;
using System.Reflection;
using UnityEngine;

public class ClipboardHelper
{
    static PropertyInfo m_systemCopyBufferProperty = null;

    static PropertyInfo GetSystemCopyBufferProperty()
    {
        // The lookup runs only while the cache is empty. A failed lookup throws and leaves the
        // cache null, so every later access retries and throws again.
        if (m_systemCopyBufferProperty == null)
        {
            Type t = typeof(GUIUtility);

            m_systemCopyBufferProperty = t.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);

            if (m_systemCopyBufferProperty == null)
            {
                throw new Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
            }
        }

        return m_systemCopyBufferProperty;
    }

    public static string clipBoard
    {
        get
        {
            PropertyInfo p = GetSystemCopyBufferProperty();
            // The target is null because the property is static.
            return (string)p.GetValue(null, null);
        }
        set
        {
            PropertyInfo p = GetSystemCopyBufferProperty();
            p.SetValue(null, value, null);
        }
    }
}
