/*
 * Plain data holders for task notifications: a task's name, icon, type, progress counts and gold,
 * and a record pairing one notification with its start time.
 */
using System;
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;

namespace VelteLix
{
    public class NotifyData
    {
        public string TaskName;
        public int TaskIcon=1;
        public TaskType Type;
        public int CurCount;
        public int ObjectCount;
        public int Gold = 999999;
    }

    public class FinishNotify
    {
        public float StartTime;
        public NotifyData Task;
    }
}
