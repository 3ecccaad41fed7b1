// Stand-in for the ads SDK (GoogleMobileAds.Api): there is no ad network; a load is answered at once
// with a blank ad, and each call prints what it did.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum Gender { Male }

	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("320x50"), Leaderboard = new AdSize("728x90");
		readonly string size;
		AdSize(string size) { this.size = size; }
		public override string ToString() => size;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// Builder settings are dropped and Build gives an empty request. The SDK's builder
			/// keeps devices, keywords and extras.
			/// </summary>
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public abstract class AdView
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		/// <summary>
		/// Nothing raises AdFailedToLoad or AdLeftApplication here, so their handlers never run.
		/// The SDK raises the first when loading fails.
		/// </summary>
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		protected string kind;
		bool loaded;

		public void LoadAd(AdRequest request)
		{
			Debug.Log(kind + ": blank ad loaded");
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Destroy()
		{
			Debug.Log(kind + ": destroyed");
			loaded = false;
		}

		// Shown, then dismissed at once; a shown ad is no longer loaded.
		protected void Present()
		{
			Debug.Log(kind + ": shown");
			loaded = false;
			AdOpened?.Invoke(this, EventArgs.Empty);
			Debug.Log(kind + ": dismissed");
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			kind = "Banner " + size + " at " + position;
			Debug.Log(kind + ": requested for " + adUnitId);
		}

		public void Show() => Debug.Log(kind + ": shown");
		public void Hide() => Debug.Log(kind + ": hidden");
	}

	public class InterstitialAd : AdView
	{
		public InterstitialAd(string adUnitId)
		{
			kind = "Interstitial";
			Debug.Log(kind + ": requested for " + adUnitId);
		}

		public void Show() => Present();
	}
}
