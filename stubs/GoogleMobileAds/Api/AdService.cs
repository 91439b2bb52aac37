// Stand-in for the Google Mobile Ads service: each load prints its ad unit id and test devices,
// and the ads are blank placeholders that only keep their state.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";
		public readonly List<string> TestDevices = new List<string>();

		public class Builder {
			readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId) {
				request.TestDevices.Add(deviceId);
				return this;
			}
			public AdRequest Build() {
				return request;
			}
		}

		internal void Print(string kind, string adUnitId) {
			Console.WriteLine(kind + " " + adUnitId + " requested, test devices: " + string.Join(", ", TestDevices));
		}
	}

	/// <summary>A loaded banner shows until it is hidden.</summary>
	public class BannerView {
		readonly string adUnitId;
		public bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}
		public void LoadAd(AdRequest request) {
			request.Print("banner", adUnitId);
			shown = true;
		}
		public void Show() {
			shown = true;
		}
		public void Hide() {
			shown = false;
		}
	}

	/// <summary>A shown ad stays open until the player closes it, and is spent then.</summary>
	public class InterstitialAd {
		public static InterstitialAd open;
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}
		public void LoadAd(AdRequest request) {
			request.Print("interstitial", adUnitId);
			loaded = true;
		}
		public bool IsLoaded() {
			return loaded;
		}
		public void Show() {
			if (loaded) {
				open = this;
				Console.WriteLine("interstitial " + adUnitId + " opened");
				AdOpened?.Invoke(this, EventArgs.Empty);
			}
		}
		public void Close() {
			open = null;
			loaded = false;
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
