/*
 * Keeps one shared registry that maps each event type to a single instance, made on its first
 * request, so a publisher and a subscriber asking for the same type get the same object. GameEvent
 * calls its listeners in the order they subscribed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds one event of each type; GetEvent gives it to publishers and subscribers alike.
/// </summary>
public class EventService
{
    static EventService instance;

    Dictionary<Type, object> events = new Dictionary<Type, object>();

    public static EventService Instance
    {
        get
        {
            if (instance == null)
                instance = new EventService();
            return instance;
        }
    }

    public T GetEvent<T>() where T : new()
    {
        // A type is only ever added once, so every later call returns the same instance.
        if (!events.ContainsKey(typeof(T)))
            events.Add(typeof(T), new T());

        return (T)events[typeof(T)];
    }
}

public class GameEvent<TPayload>
{
    List<Action<TPayload>> listeners = new List<Action<TPayload>>();

    public void Subscribe(Action<TPayload> listener)
    {
        listeners.Add(listener);
    }

    public void Unsubscribe(Action<TPayload> listener)
    {
        listeners.Remove(listener);
    }

    public void Publish(TPayload payload)
    {
        // Publish loops over a copy, so a listener that subscribes or unsubscribes during a
        // publish does not disturb the loop, and the change applies from the next publish.
        foreach (Action<TPayload> listener in listeners.ToArray())
            listener(payload);
    }
}

public class Messages
{
    public class PROMOTION_LOADED : GameEvent<PromotionHttp.PromotionImageInfo> { }
}
