/// <summary>
/// Sends the game's analytics hits through one shared client.
/// </summary>
public class Analytics
{
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();

	public static void changeScreen(string screenName)
	{
		gua.beginHit(GoogleUniversalAnalytics.HitType.Screenview);
		gua.addScreenName(screenName);
		gua.sendHit();
	}
}
