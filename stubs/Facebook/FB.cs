// Stand-in for the social SDK's FB: initialises at once, no network.
using System;

public static class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsActivated { get; private set; }

	public static void Init(Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void ActivateApp()
	{
		IsActivated = true;
	}
}
