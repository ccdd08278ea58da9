using UnityEngine;

/// <summary>
/// A tutorial event carrying a message string. Send triggers it at once on a given manager or the
/// singleton, while SendQueue queues it.
/// </summary>
public class TutEvent : GameEvent
{

	public string message
	{
		get; private set;
	}

	public static TutEvent Create(string ename)
	{
		TutEvent evt = new TutEvent();
		evt.message = ename;
		return evt;
	}
	
	public static void Send(EventManager EMan, string ename)
	{
		EMan.TriggerEvent(Create(ename));
	}
	
	public static void Send(string ename)
	{
		EventManager.Instance.TriggerEvent(Create(ename));
	}
	
	public static void SendQueue(string ename)
	{
		EventManager.Instance.QueueEvent(Create(ename));
	}
}
