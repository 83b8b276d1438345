/*
 * Plain stand-in for the FMOD sound engine as the scripts use it (FMOD.Studio events and buses,
 * FMODUnity's RuntimeManager and RuntimeUtils, the EventRef field attribute). No sound is made:
 * each event instance keeps its parameters, play state and 3D attributes for the host and tests,
 * and the RuntimeManager remembers every instance made. Calls return nothing where the scripts
 * ignore the engine's result code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public Vector3 position, velocity, forward, up;
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    // Once released, an instance takes no further calls, as a freed handle would not.
    public class EventInstance
    {
        public readonly string path;
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool isPlaying, isReleased;
        public STOP_MODE? lastStopMode;
        public ATTRIBUTES_3D attributes;

        public EventInstance(string path) { this.path = path; }

        public void setParameterValue(string name, float value) { if (!isReleased) parameters[name] = value; }

        public float getParameterValue(string name) { return parameters.TryGetValue(name, out float v) ? v : 0f; }

        public void start() { if (!isReleased) isPlaying = true; }

        public void stop(STOP_MODE mode)
        {
            if (isReleased) return;
            isPlaying = false;
            lastStopMode = mode;
        }

        public void release() { isReleased = true; }

        public void set3DAttributes(FMOD.ATTRIBUTES_3D attributes) { if (!isReleased) this.attributes = attributes; }

    }

    // Which events a bus carries is set in the sound project, not known here: a bus records the
    // stops asked of it.
    public class Bus
    {
        public readonly string path;
        public readonly List<STOP_MODE> stops = new List<STOP_MODE>();

        public Bus(string path) { this.path = path; }

        public void stopAllEvents(STOP_MODE mode) { stops.Add(mode); }
    }
}

namespace FMODUnity
{
    public static class RuntimeManager
    {
        // Every instance made, in order, and every bus asked for, by path (host side).
        public static readonly List<FMOD.Studio.EventInstance> Instances = new List<FMOD.Studio.EventInstance>();
        public static readonly Dictionary<string, FMOD.Studio.Bus> Buses = new Dictionary<string, FMOD.Studio.Bus>();

        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            FMOD.Studio.EventInstance instance = new FMOD.Studio.EventInstance(path);
            Instances.Add(instance);
            return instance;
        }

        public static FMOD.Studio.Bus GetBus(string path)
        {
            if (!Buses.TryGetValue(path, out FMOD.Studio.Bus bus)) Buses[path] = bus = new FMOD.Studio.Bus(path);
            return bus;
        }
    }

    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(GameObject go, Rigidbody rigidbody = null)
        {
            Transform t = go.transform;
            return new FMOD.ATTRIBUTES_3D
            {
                position = t.position,
                forward = t.forward,
                up = t.up,
                velocity = rigidbody != null ? rigidbody.velocity : Vector3.zero,
            };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute { }
}
