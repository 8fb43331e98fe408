// Stands in for the native plugin's event relay: game-services sign-in events.
using System;

public static class MyEventHandler
{
	public static event Action eventGameServices_onSignInCanceled;
	public static event Action eventGameServices_onSignInFailed;
	public static event Action eventGameServices_onSignInSucceeded;

	public static void raiseSignInCanceled()
	{
		raise(eventGameServices_onSignInCanceled);
	}

	public static void raiseSignInFailed()
	{
		raise(eventGameServices_onSignInFailed);
	}

	public static void raiseSignInSucceeded()
	{
		raise(eventGameServices_onSignInSucceeded);
	}

	// Listeners of a scene that was unloaded are skipped, as the engine drops destroyed objects' handlers.
	static void raise(Action e)
	{
		if (e == null)
		{
			return;
		}
		foreach (Action a in e.GetInvocationList())
		{
			if (!(a.Target is UnityEngine.Object o) || o)
			{
				a();
			}
		}
	}
}
