/*
 * Relays UI messages to registered delegates. AddListener skips null and already-present handlers,
 * and ProcessMessage calls each listener synchronously, in registration order, with the same
 * message.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMessageProcess : Immortal<UIMessageProcess>
{
    private List<OnMessage> listenerList = new List<OnMessage>();

    public delegate void OnMessage(UIMessage message);

    public void AddListener(OnMessage func)
    {
        if (func != null && !listenerList.Contains(func))
            listenerList.Add(func);
    }

    public void RemoveListener(OnMessage func)
    {
        listenerList.Remove(func);
    }

    public void ProcessMessage(UIMessage message)
    {
        for (int i = 0; i < listenerList.Count; i++)
        {
            listenerList[i](message);
        }
    }
}
