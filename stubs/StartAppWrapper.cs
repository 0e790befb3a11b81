// Stand-in for the StartApp ads SDK's Unity wrapper: there are no ads here, it prints what it would do.
using UnityEngine;

public class StartAppWrapper {

	static bool loaded;

	public static void loadAd()
	{
		loaded = true;
		MonoBehaviour.print("ad loaded");
	}

	public static void showAd()
	{
		MonoBehaviour.print(loaded ? "ad shown" : "no ad loaded");
		loaded = false;
	}
}
