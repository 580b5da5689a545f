// Stand-in for Simple IAP System's DBManager: funds kept in PlayerPrefs. There is no billing service:
// nothing is purchased unless a test's own call adds the id to purchased.
using System.Collections.Generic;
using UnityEngine;

namespace SIS {
	public static class DBManager {
		internal static readonly HashSet<string> purchased = new();

		public static int GetFunds(string currency) => PlayerPrefs.GetInt(currency);
		public static void SetFunds(string currency, int value) { PlayerPrefs.SetInt(currency, value); }
		public static void IncreaseFunds(string currency, int value) { SetFunds(currency, GetFunds(currency) + value); }
		public static bool isPurchased(string id) => purchased.Contains(id);
	}
}
