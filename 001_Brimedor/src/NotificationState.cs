/*
 * Serializable inspector pair that links an FSM state name to the notification flag mask shown
 * while that state is active.
 */
using System;

using UnityEngine;

[Serializable]
public class NotificationState
{
    [SerializeField]
    private string stateName;

    [FlagMask]
    [SerializeField]
    private NotificationFlag flag;

    public string StateName
    {
        get { return stateName; }
        set { stateName = value; }
    }

    public NotificationFlag Flag
    {
        get { return flag; }
        set { flag = value; }
    }
}
