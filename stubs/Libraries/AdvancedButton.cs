// Stands in for the maker's AdvancedButton: a button whose click runs the listeners added to onClick.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdvancedButton : MonoBehaviour
{
	[Serializable]
	public class ButtonClickedEvent
	{
		List<Action> listeners = new List<Action>();

		public void AddListener(Action a)
		{
			listeners.Add(a);
		}

		public void Invoke()
		{
			foreach (Action a in listeners.ToArray())
			{
				a();
			}
		}
	}

	public ButtonClickedEvent onClick = new ButtonClickedEvent();

	// Sent by the engine on a click.
	void OnClick()
	{
		onClick.Invoke();
	}
}
