// Stand-in for UnityEngine.Events (UnityAction, UnityEvent): a tiny own replacement; no Unity here.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (var call in listeners.ToArray()) call();
		}
	}
}
