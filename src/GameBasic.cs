/*
 * Measures elapsed frame time against a target: TimeCounter adds Time.deltaTime on each Update and
 * reports progress, and TimedAction uses one to run an action every interval, a set number of
 * times.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameBasic
{
    public class TimeCounter
    {
        private float m_Target;
        private float m_Time;

        public void SetTarget(float target)
        {
            m_Target = target;
        }

        public void Start()
        {
            m_Time = 0;
        }

        public bool HasTarget()
        {
            // A target of 0 or less means idle; WorldRoot stops its counter by setting 0.
            return m_Target > 0;
        }

        public bool ReachTarget()
        {
            return m_Time >= m_Target;
        }

        public void Update()
        {
            m_Time += Time.deltaTime;
        }

        public float Completion
        {
            // Lerp clamps the ratio to 0..1, so 0.25 s of a 1 s target gives 0.25 and any
            // overshoot gives 1.
            get { return Mathf.Lerp(0, 1, m_Time / m_Target); }
        }
    }

    // Runs the action every interval seconds, times times in all.
    public class TimedAction
    {
        private UnityAction m_Action;
        private int m_Times;
        private TimeCounter m_Counter = new TimeCounter();

        public TimedAction(UnityAction action, float interval, int times)
        {
            m_Action = action;
            m_Times = times;
            m_Counter.SetTarget(interval);
        }

        public void Start()
        {
            m_Counter.Start();
        }

        public void Update()
        {
            if (m_Times <= 0) return;
            m_Counter.Update();
            // The counter restarts before the action runs; with a 1 s interval and 1/32 s frames
            // the action fires every 32 frames.
            if (m_Counter.ReachTarget())
            {
                m_Times--;
                m_Counter.Start();
                m_Action();
            }
        }
    }
}
