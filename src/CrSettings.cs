using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// The build's feature flags and paths, read from the &lt;features&gt; element of Data/settings, so a mode
/// is switched on without a rebuild.
/// </summary>
public static class CrSettings
{
	private const string SETTINGS_RESOURCE = "Data/settings";

	public static readonly bool EnableNetworkFeature;
	public static readonly bool EnableLocalBank;
	public static readonly bool EnableDailyBonus;
	public static readonly bool EnableCheets;
	public static readonly bool EnableStandaloneBuild;
	public static readonly bool GovnoBank;
	/// <summary>
	/// The game server's address, ending in a slash; each request adds its page (main.php, ...).
	/// </summary>
	public static readonly string ServerUrl;

	private static readonly string hudPanelPath;
	private static readonly string profilePanelPath;
	private static readonly string preloadPath;

	static CrSettings()
	{
		XmlNode features = ReadSettings().SelectSingleNode("features");
		EnableNetworkFeature = Flag(features, "network");
		EnableLocalBank = Flag(features, "local_bank");
		EnableDailyBonus = Flag(features, "daily_bonus");
		EnableCheets = Flag(features, "cheats");
		EnableStandaloneBuild = Flag(features, "standalone");
		GovnoBank = Flag(features, "bank_products");
		ServerUrl = features.GetStringAttribute("server");
		hudPanelPath = features.GetStringAttribute("hud_panel");
		profilePanelPath = features.GetStringAttribute("profile_panel");
		preloadPath = features.GetStringAttribute("preload_path");
	}

	private static bool Flag(XmlNode node, string name)
	{
		return bool.Parse(node.GetStringAttribute(name));
	}

	/// <summary>The root element of Data/settings.</summary>
	public static XmlNode ReadSettings()
	{
		TextAsset resText = (TextAsset)Resources.Load(SETTINGS_RESOURCE, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(resText.text);
		return doc.DocumentElement;
	}

	/// <summary>The folder of the preload pictures, under the program's data folder.</summary>
	public static string TakePath()
	{
		return Path.Combine(Application.dataPath, preloadPath);
	}

	public static string getHudPanelPath()
	{
		return hudPanelPath;
	}

	public static string getProfilePanelPath()
	{
		return profilePanelPath;
	}
}
