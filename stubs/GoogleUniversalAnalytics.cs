// Stand-in for the Google Universal Analytics client. With no analytics server to reach, sendHit
// writes the hit's fields.
using System.Collections.Generic;

public class GoogleUniversalAnalytics
{
	public enum HitType { Screenview, Event }

	List<string> _fields = new List<string>();

	public void beginHit(HitType hitType)
	{
		_fields.Clear();
		_fields.Add("t=" + hitType.ToString().ToLower());
	}

	public void addEventCategory(string category) { _fields.Add("ec=" + category); }
	public void addScreenName(string screenName) { _fields.Add("cd=" + screenName); }
	public void addSessionControl(bool start) { _fields.Add("sc=" + (start ? "start" : "end")); }
	public void sendHit() { UnityEngine.Debug.Log("analytics: " + string.Join("&", _fields)); }
}
