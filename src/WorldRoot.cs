/*
 * Moves a group of diamond objects from one point to another over one second, then destroys them;
 * GameMain.worldRoot points here after Awake.
 */
using System.Collections.Generic;
using GameBasic;
using UnityEngine;

public class WorldRoot : MonoBehaviour
{
    private List<GameObject> m_Diamonds = new List<GameObject>();
    private TimeCounter m_FlyTime = new TimeCounter();
    private Vector3 m_From;
    private Vector3 m_To;

    private void Awake()
    {
        GameMain.worldRoot = this;
    }

    // That many diamonds fly from one point to the other in a second and vanish on arrival.
    public void StartDiamondsEffect(int count, Vector3 from, Vector3 to)
    {
        // A new call while diamonds fly restarts the timer and moves the earlier diamonds along
        // the new path too, since the list is kept.
        m_From = from;
        m_To = to;
        for (int i = 0; i < count; i++)
        {
            GameObject diamond = new GameObject("Diamond");
            diamond.transform.parent = transform;
            diamond.transform.position = from;
            m_Diamonds.Add(diamond);
        }
        m_FlyTime.SetTarget(1);
        m_FlyTime.Start();
    }

    private void Update()
    {
        if (!m_FlyTime.HasTarget()) return;
        m_FlyTime.Update();
        foreach (GameObject diamond in m_Diamonds)
        {
            diamond.transform.position = Vector3.Lerp(m_From, m_To, m_FlyTime.Completion);
        }
        if (m_FlyTime.ReachTarget())
        {
            m_Diamonds.ForEach(Destroy);
            m_Diamonds.Clear();
            // A target of 0 makes HasTarget false, so Update idles until the next effect.
            m_FlyTime.SetTarget(0);
        }
    }
}
