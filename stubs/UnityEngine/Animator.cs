// Stand-in for the Unity engine: Animator (parameters, plus the clips' animation events that a scene gives it).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Animators that were enabled on an active object at the last tick.
        private static HashSet<Animator> wasLive = new HashSet<Animator>();

        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        private List<ClipEvent> clipEvents = new List<ClipEvent>();
        private List<Pending> pending = new List<Pending>();

        public Animator()
        {
            EngineQuery.Track(this);
        }

        // Like the engine's, a disabled or inactive animator holds no state: reads give false, writes are lost.
        private bool Live { get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; } }

        public bool GetBool(string name)
        {
            object v;
            return Live && parameters.TryGetValue(name, out v) && v is bool && (bool)v;
        }

        public void SetBool(string name, bool value) { SetParameter(name, value); }

        public void SetInteger(string name, int value) { SetParameter(name, value); }

        private void SetParameter(string name, object value)
        {
            if (!Live)
            {
                return;
            }
            object old;
            bool changed = !parameters.TryGetValue(name, out old) || !old.Equals(value);
            parameters[name] = value;
            if (!changed)
            {
                return;
            }
            // Leaving a state drops its events that have not fired; entering one schedules its events.
            pending.RemoveAll(p => p.Event.Parameter == name);
            foreach (ClipEvent e in clipEvents)
            {
                if (e.Parameter == name && value.Equals(e.Value))
                {
                    pending.Add(new Pending { Event = e, Due = Time.time + e.Time });
                }
            }
        }

        // Host: when `parameter` takes `value` (SetBool/SetInteger), after `time` seconds of scaled time
        // `method` is sent to this object with SendMessage; a null parameter means each time the animator
        // becomes enabled on an active object.
        public void HostAddEvent(string parameter, object value, float time, string method)
        {
            clipEvents.Add(new ClipEvent { Parameter = parameter, Value = value, Time = time, Method = method });
        }

        // Host, once a frame: notices animators turned on or off, and sends the events that are due.
        public static void HostTick()
        {
            var live = new HashSet<Animator>();
            foreach (Animator a in EngineQuery.ActiveComponents<Animator>())
            {
                if (a.enabled)
                {
                    live.Add(a);
                }
            }
            foreach (Animator a in wasLive)
            {
                if (!live.Contains(a))
                {
                    // A disabled animator forgets its state and parameters, as the engine's does.
                    a.parameters.Clear();
                    a.pending.Clear();
                }
            }
            var ordered = new List<Animator>(live);
            ordered.Sort((x, y) => x.GetInstanceID().CompareTo(y.GetInstanceID()));
            foreach (Animator a in ordered)
            {
                if (!wasLive.Contains(a))
                {
                    foreach (ClipEvent e in a.clipEvents)
                    {
                        if (e.Parameter == null)
                        {
                            a.pending.Add(new Pending { Event = e, Due = Time.time + e.Time });
                        }
                    }
                }
            }
            wasLive = live;
            foreach (Animator a in ordered)
            {
                a.FireDue();
            }
        }

        private void FireDue()
        {
            while (true)
            {
                if (!Live)
                {
                    return;
                }
                Pending next = null;
                foreach (Pending p in pending)
                {
                    if (p.Due <= Time.time && (next == null || p.Due < next.Due))
                    {
                        next = p;
                    }
                }
                if (next == null)
                {
                    return;
                }
                pending.Remove(next);
                gameObject.SendMessage(next.Event.Method, null, SendMessageOptions.DontRequireReceiver);
            }
        }

        private class ClipEvent
        {
            public string Parameter;
            public object Value;
            public float Time;
            public string Method;
        }

        private class Pending
        {
            public ClipEvent Event;
            public float Due;
        }
    }
}
