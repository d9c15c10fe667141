/*
 * Reads and writes the system copy buffer through a non-public static systemCopyBuffer property on
 * GUIUtility, reached by reflection. The PropertyInfo is cached after the first successful lookup
 * and reused by both accessors.
 */
using System;
using System.Reflection;
using UnityEngine;

public class ClipboardHelper
{

    private static PropertyInfo m_systemCopyBufferProperty = null;

    private static PropertyInfo GetSystemCopyBufferProperty()
    {
        if (m_systemCopyBufferProperty == null)
        {
            Type T = typeof(GUIUtility);

            m_systemCopyBufferProperty = T.GetProperty(
                "systemCopyBuffer",
                BindingFlags.Static | BindingFlags.NonPublic
            );

            // A null result means no static non-public property by that name exists. Throwing here
            // keeps both accessors from calling GetValue or SetValue on a null PropertyInfo, and
            // the next call will retry the lookup.
            if (m_systemCopyBufferProperty == null)
                throw new Exception(
                    "Can't access internal member "
                    + "'GUIUtility.systemCopyBuffer'"
                    + " it may have been removed / renamed"
                );
        }

        return m_systemCopyBufferProperty;
    }

    public static string clipBoard
    {
        get
        {
            PropertyInfo P = GetSystemCopyBufferProperty();


            // The target is null because the property is static.
            return (string)P.GetValue(null, null);
        }
        set
        {
            PropertyInfo P = GetSystemCopyBufferProperty();

            P.SetValue(null, value, null);
        }
    }
}
