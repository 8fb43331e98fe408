// Stands in for the native plugin's event relay: game-services sign-in events.
using System;

public static class MyEventHandler
{
	public static event Action eventGameServices_onSignInCanceled;
	public static event Action eventGameServices_onSignInFailed;
	public static event Action eventGameServices_onSignInSucceeded;

	public static void raiseSignInCanceled()
	{
		eventGameServices_onSignInCanceled?.Invoke();
	}

	public static void raiseSignInSucceeded()
	{
		eventGameServices_onSignInSucceeded?.Invoke();
	}
}
