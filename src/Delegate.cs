/*
 * Wraps one event of parameterless methods so they can be added, removed, invoked together, or all
 * dropped at once.
 */
using UnityEngine;

public class Delegate
{
	public delegate void EventHandler();
	
	private event EventHandler eventHandler=null;
	
	public void Register(EventHandler method) {
		eventHandler += method;
	}
	
	public void Unregister(EventHandler method) {
		eventHandler -= method;
	}
	
	public void Call() {
		if(eventHandler != null) {
			eventHandler();
		}
	}
	
	public void Dispose() {
		eventHandler = null;
	}
}
