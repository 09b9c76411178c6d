using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The results screen's named steps, played in order over game time from the frame after the
/// window is shown; a step's Target is turned on when the step plays. A step whose switch is off
/// is passed over. Begin and end callbacks are added for each showing and dropped when the window
/// closes.
/// </summary>
public class TimeLineSequence : MonoBehaviour
{
    [Serializable]
    public class Step
    {
        public string Name;
        public float Duration;
        public bool Switch = true;
        public GameObject Target;
    }

    public List<Step> Steps = new List<Step>();

    private Dictionary<string, Action> m_beginCallbacks = new Dictionary<string, Action>();
    private Dictionary<string, Action> m_endCallbacks = new Dictionary<string, Action>();
    private int m_current = -1;
    private float m_elapsed;
    private bool m_playing;
    private bool m_waitStart;
    private bool m_stopped;

    void OnEnable()
    {
        // As an activation track keeps its object off outside its clip, each step's Target waits
        // for its step.
        foreach (Step step in Steps)
        {
            if (step.Target != null) step.Target.SetActive(false);
        }
        m_current = -1;
        m_playing = false;
        m_waitStart = true;
    }

    void OnDisable()
    {
        m_playing = false;
        m_waitStart = false;
        m_beginCallbacks.Clear();
        m_endCallbacks.Clear();
    }

    void Update()
    {
        if (m_waitStart)
        {
            m_waitStart = false;
            m_playing = true;
            PlayNext();
            return;
        }
        if (!m_playing || m_current < 0)
        {
            return;
        }
        m_elapsed += Time.deltaTime;
        if (m_elapsed >= Steps[m_current].Duration)
        {
            PlayNext();
        }
    }

    public void SetSwitchValue(string key, bool value)
    {
        foreach (Step step in Steps)
        {
            if (step.Name == key) step.Switch = value;
        }
    }

    public void AddBeginCallback(string key, Action callback)
    {
        m_beginCallbacks[key] = m_beginCallbacks.ContainsKey(key) ? m_beginCallbacks[key] + callback : callback;
    }

    public void AddEndCallback(string key, Action callback)
    {
        m_endCallbacks[key] = m_endCallbacks.ContainsKey(key) ? m_endCallbacks[key] + callback : callback;
    }

    public double GetTimelineDuration(string key)
    {
        Step step = Steps.Find(s => s.Name == key);
        return step == null ? 0 : step.Duration;
    }

    /// <summary>
    /// Ends the step now (its end callbacks run) and moves to the next one that is switched on.
    /// </summary>
    public void PlayNext()
    {
        if (m_current >= 0 && m_current < Steps.Count && !m_stopped)
        {
            Invoke(m_endCallbacks, Steps[m_current].Name);
        }
        m_stopped = false;
        m_elapsed = 0f;
        do
        {
            m_current++;
        } while (m_current < Steps.Count && !Steps[m_current].Switch);
        if (m_current >= Steps.Count)
        {
            m_playing = false;
            return;
        }
        m_playing = true;
        if (Steps[m_current].Target != null) Steps[m_current].Target.SetActive(true);
        Invoke(m_beginCallbacks, Steps[m_current].Name);
    }

    /// <summary>
    /// Holds the step named key where it is, without its end callbacks; PlayNext goes on from it.
    /// </summary>
    public void Stop(string key)
    {
        if (m_current >= 0 && m_current < Steps.Count && Steps[m_current].Name == key)
        {
            m_playing = false;
            m_stopped = true;
        }
    }

    /// <summary>
    /// Drops every step left, with no callback.
    /// </summary>
    public void SkipAll()
    {
        m_playing = false;
        m_waitStart = false;
        m_current = Steps.Count;
    }

    private void Invoke(Dictionary<string, Action> callbacks, string key)
    {
        Action callback;
        if (callbacks.TryGetValue(key, out callback)) callback();
    }
}
