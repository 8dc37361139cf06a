// Stand-in for the Facebook SDK, a sign-in service (plain stand-in). The account that logs in is the one
// the start or a test sets on this device (DeviceAccount); its login dialog covers the game until the
// next frame. API answers "/me" and "/me/friends" with that account's data; "/me" holds no email when the
// account has none or declined to share it.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error) { Text = text; Error = error; }
	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	public class Account
	{
		public string Id;
		public string FirstName;
		public string Email;
		public Dictionary<string, string> Friends = new Dictionary<string, string>();
	}

	// The Facebook account on this device, that a login logs in; none: the login is cancelled.
	public static Account DeviceAccount;
	static Account _session;
	static HideUnityDelegate _onHideUnity;

	public static bool IsLoggedIn { get { return _session != null; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		_onHideUnity = onHideUnity;
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		if (_onHideUnity != null) _onHideUnity(false);
		UnityPlayer.Later(() => {
			_session = DeviceAccount;
			if (_onHideUnity != null) _onHideUnity(true);
			callback(_session == null ? new FBResult("", "User cancelled login") : new FBResult("{\"user_id\":\"" + _session.Id + "\"}", null));
		});
	}

	public static void Logout() { _session = null; }

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		if (_session == null) { callback(new FBResult("", "Not logged in")); return; }
		object data;
		if (query == "/me")
		{
			Dictionary<string, string> me = new Dictionary<string, string> { { "id", _session.Id }, { "first_name", _session.FirstName } };
			if (_session.Email != null) me["email"] = _session.Email;
			data = me;
		}
		else if (query == "/me/friends") data = new { data = _session.Friends.Select(f => new { id = f.Key, name = f.Value }) };
		else { callback(new FBResult("", "Unknown path " + query)); return; }
		callback(new FBResult(JsonSerializer.Serialize(data), null));
	}
}
