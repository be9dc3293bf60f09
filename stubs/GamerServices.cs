// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and marketplace),
// which MonoGame does not have. One local gamer is signed in on PlayerIndex.One under the
// system user name. The game stays in trial mode (unpaid): the marketplace and message
// boxes only print to the console, and only a test's own call may change SimulateTrialMode.
using System;
using System.Threading;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
	public enum MessageBoxIcon { None, Error, Warning, Alert }

	public static class Guide
	{
		private static bool simulateTrialMode = true;

		public static bool SimulateTrialMode { get { return simulateTrialMode; } set { simulateTrialMode = value; } }
		public static bool IsTrialMode { get { return simulateTrialMode; } }
		public static bool IsVisible { get { return false; } }

		public static void ShowMarketplace(PlayerIndex player)
		{
			Console.WriteLine("Marketplace: not available here, the game stays in trial mode.");
		}

		public static IAsyncResult BeginShowMessageBox(string title, string text, string[] buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
		{
			Console.WriteLine(title + ": " + text);
			return CompletedResult.Complete(callback, state);
		}

		public static int? EndShowMessageBox(IAsyncResult result)
		{
			return 0;
		}
	}

	// An asynchronous operation that has completed at once.
	public class CompletedResult : IAsyncResult
	{
		private object state;

		public CompletedResult(object state) { this.state = state; }

		// Completes at once and hands the result to the callback.
		public static IAsyncResult Complete(AsyncCallback callback, object state)
		{
			IAsyncResult result = new CompletedResult(state);
			if (callback != null)
				callback(result);
			return result;
		}

		public object AsyncState { get { return state; } }
		public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
		public bool CompletedSynchronously { get { return true; } }
		public bool IsCompleted { get { return true; } }
	}

	public class GamerPrivileges
	{
		public bool AllowPurchaseContent { get { return true; } }
	}

	public class SignedInGamer
	{
		private string gamertag;
		private PlayerIndex playerIndex;
		private GamerPrivileges privileges = new GamerPrivileges();

		public static event EventHandler<SignedInEventArgs> SignedIn;
		public static event EventHandler<SignedOutEventArgs> SignedOut;

		public SignedInGamer(string gamertag, PlayerIndex playerIndex)
		{
			this.gamertag = gamertag;
			this.playerIndex = playerIndex;
		}

		public string Gamertag { get { return gamertag; } }
		public PlayerIndex PlayerIndex { get { return playerIndex; } }
		public GamerPrivileges Privileges { get { return privileges; } }
	}

	public class SignedInEventArgs : EventArgs
	{
		public SignedInGamer Gamer { get; set; }
	}

	public class SignedOutEventArgs : EventArgs
	{
		public SignedInGamer Gamer { get; set; }
	}

	public class SignedInGamerCollection
	{
		private SignedInGamer localGamer = new SignedInGamer(Environment.UserName, PlayerIndex.One);

		public SignedInGamer this[PlayerIndex index] { get { return index == PlayerIndex.One ? localGamer : null; } }
	}

	public static class Gamer
	{
		private static SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

		public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }
	}

	public class GamerPrivilegeException : Exception
	{
	}
}
