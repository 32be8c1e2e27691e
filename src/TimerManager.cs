/*
 * Keeps named callbacks in a dictionary: AddNewAction and AddNewEvent register a lambda that finds
 * a public method on a component by reflection, and TrggerEvent runs the one stored under a name.
 * StartTimer raises onTimerEvent with true.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Reflection;

public class TimerManager : MonoBehaviour{

    public delegate void TimerEvent(bool start);
    public event TimerEvent onTimerEvent;

    Dictionary<string, Action> dictionaryOfEvents = new Dictionary<string, Action>();

    public void StartTimer(float timer) {
        if (onTimerEvent != null) {
            onTimerEvent(true);
        }
    }

    void Start() {
		
    }

    public void AddNewAction(string functionName, Component comp) {
        // The method is looked up when the event is triggered, not here; a repeated name throws
        // ArgumentException.
        dictionaryOfEvents.Add(functionName, () => comp.GetType().GetMethod(functionName, BindingFlags.Instance | BindingFlags.Public).Invoke(comp, null));
    }

    public void AddNewEvent(string functionName, Component comp, object value) {
        dictionaryOfEvents.Add(functionName, () => comp.GetType().GetMethod(functionName).Invoke(comp, new object[] { value, this }));
    }

    public void TrggerEvent(string eventName) {
        // An unknown name throws KeyNotFoundException.
        dictionaryOfEvents[eventName]();
    }

	void Update () {
	
	}
}
