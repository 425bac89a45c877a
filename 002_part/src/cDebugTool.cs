/*
 * Keeps named timer records (average, time, count) in a dictionary and exposes one shared
 * component through a static instance that is found in the scene or created on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class cDebugTool : MonoBehaviour
{

    public struct DebugTimer
    {
        public float average;
        public float time;
        public int count;
    }

    private Dictionary<string, DebugTimer> m_Dictionary = new Dictionary<string, DebugTimer>();

    static cDebugTool s_Instance = null;
    public static cDebugTool instance
    {
        get
        {
            // Looks for an existing component first and creates a new GameObject only if none
            // exists.
            if (null == s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(cDebugTool)) as cDebugTool;
            }

            if (null == s_Instance)
            {// 없을경우 씬에 생성
                GameObject container = new GameObject("cDebugTool");
                s_Instance = container.AddComponent(typeof(cDebugTool)) as cDebugTool;
            }

            return s_Instance;
        }
    }
    public void StartTime(string name)
    {
       
    }

    public void StopTime(string name)
    {

    }

    public DebugTimer GetTimer(string name)
    {
        DebugTimer timer;
        // An unknown name is not added to the dictionary; the caller gets a zero-valued DebugTimer
        // instead.
        if (!m_Dictionary.TryGetValue(name, out timer))
        {
            return new DebugTimer();
        }
        return timer;
    }
}
