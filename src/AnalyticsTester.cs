/*
 * Sends one custom analytics event named "testEvent" per SendAnalytics call and shows the returned
 * result code. The dictionary is rebuilt on each call, so value 7 sends 7, 14 and today's date as
 * the current culture formats it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System;
using UnityEngine.UI;

public class AnalyticsTester : MonoBehaviour
{
    public int value;
    public string time;
    Dictionary<string, object> testAnalytics;

    public Text statusText;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SendAnalytics()
    {
        testAnalytics = new Dictionary<string, object>();
        testAnalytics.Add("parameter1", value);
        testAnalytics.Add("parameter2", value*2);
        testAnalytics.Add("parameter3", DateTime.Today.ToString());
        
        AnalyticsResult result = Analytics.CustomEvent("testEvent", testAnalytics);
        statusText.text = "Analytics Report : " + result.ToString();
    }
}
