// Stand-in for Google Play Games, an outside sign-in service: a plain replacement that becomes the
// social platform and answers every sign-in with "not signed in".
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static void Activate() { Social.Active = new PlayGamesPlatform(); }

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback) { callback(false); }
	}
}
