using System;
using System.Collections.Generic;

// The game's event manager: listeners by event name, each handed every value dispatched under it.
public class EventManager
{
    public static readonly EventManager Instance = new EventManager();

    private Dictionary<string, Action<string>> listeners = new Dictionary<string, Action<string>>();

    public void AddEventListener(string _name, Action<string> _listener)
    {
        Action<string> current;
        listeners.TryGetValue(_name, out current);
        listeners[_name] = current + _listener;
    }

    public void DispatchEvent(string _name, string _value)
    {
        Action<string> current;
        if (listeners.TryGetValue(_name, out current))
            current(_value);
    }
}
