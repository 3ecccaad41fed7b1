// Stand-ins for the phone's side: native dialogs (EtceteraAndroid) and the Android plugin classes
// that AndroidJavaClass reaches by their Java names (com.unity3d.player.UnityPlayer,
// com.example.unityplugin.MainActivity). Each prints what it did; the static fields are settings.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) =>
		Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "] [" + negativeButton + "]");

	public static void showProgressDialog(string title, string message) => Debug.Log("Progress dialog shown: " + title + " - " + message);
	public static void hideProgressDialog() => Debug.Log("Progress dialog hidden");
}

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject();
	}
}

namespace com.example.unityplugin
{
	public static class MainActivity
	{
		public static string AppVersion = "1.0";
		public static string Signature = "debug-signing-certificate";
		public static List<string> InstalledPackages = new List<string> { "com.android.vending" };
		public static string Toast;

		public static string GetAppVersion() => AppVersion;

		// A key hash is the Base64 of the SHA-1 of the signing certificate.
		public static string GetKeyHash() => Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(Signature)));

		public static bool isSystemPackage(string packageName) => InstalledPackages.Contains(packageName);

		public static void GetToastMessage(string message)
		{
			Toast = message;
			Debug.Log("Toast shown: " + message);
		}

		public static void CanceToastMessage()
		{
			if (Toast != null)
				Debug.Log("Toast cleared: " + Toast);
			Toast = null;
		}
	}
}
