/*
 * Shows one creature's life split across several bar segments. Attache links a Death component and
 * divides its life points evenly; UpdateBar redraws every segment, draining from index 0, and
 * hides the bar below zero.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class MultipleHealthBar : MonoBehaviour
{
    public int singleBarLivePoints;
    private int live;
    public List<HealthBar> bars = new List<HealthBar>();

    public void Attache(Death live)
    {
        gameObject.SetActive(true);
        live.bar = this;
        this.live = live.livePoints;
        // Needs at least one bar; Max keeps the per-bar share at 1 or more.
        singleBarLivePoints = Mathf.Max(1, this.live / bars.Count);
        UpdateBar(live.livePoints);
    }

    public void UpdateBar(int livePoints)
    {
        if (livePoints < 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // diff is the number of missing points. E.g. 3 bars of 10 and 15 points give diff 15: bar
        // 0 gets 1, the remainder of 5 gives bar 1 50, and bar 2 gets 100.
        int diff = singleBarLivePoints * bars.Count - livePoints;
        int k = 0;
        for (k = 0; k < diff / singleBarLivePoints; k++)
        {
            bars[k].UpIt(1);
        }
        while (diff >= singleBarLivePoints)
        {
            diff -= singleBarLivePoints;
        }
        if (diff > 0)bars[k++].UpIt(100 - diff * 100 / singleBarLivePoints);
        for (; k < bars.Count; k++)
        {
            bars[k].UpIt(100);
        }
    }
	// Use this for initialization
	void Start ()
    {
        live = singleBarLivePoints * bars.Count;
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
