// Stand-in for the UnityMainThreadDispatcher package: a component that runs actions queued from any thread in its
// Update on the engine's frames; delayed actions run on the first frame on which their delay, in realtime
// (Time.realtimeSinceStartup), has passed. Instance() answers the live dispatcher: the first one awoken, which is kept
// across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static UnityMainThreadDispatcher instance;

    private readonly object gate = new object();
    private readonly Queue<Action> queue = new Queue<Action>();
    private readonly List<KeyValuePair<float, Action>> delayed = new List<KeyValuePair<float, Action>>();

    public static UnityMainThreadDispatcher Instance()
    {
        return instance;
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Enqueue(Action action)
    {
        lock (gate)
        {
            queue.Enqueue(action);
        }
    }

    public void Enqueue(Action action, float delay)
    {
        float due = Time.realtimeSinceStartup + delay;
        lock (gate)
        {
            delayed.Add(new KeyValuePair<float, Action>(due, action));
        }
    }

    private void Update()
    {
        List<Action> due = new List<Action>();
        lock (gate)
        {
            while (queue.Count > 0)
            {
                due.Add(queue.Dequeue());
            }
            float now = Time.realtimeSinceStartup;
            for (int i = 0; i < delayed.Count;)
            {
                if (delayed[i].Key <= now)
                {
                    due.Add(delayed[i].Value);
                    delayed.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
        foreach (Action action in due)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // One failing action does not drop the others queued for this frame.
                Debug.LogException(e);
            }
        }
    }
}
