/*
 * Exposes one shared settings object holding a URL-scheme string, loaded from Resources by name on
 * first access.
 */
using UnityEngine;
using MelviRia;

public class BelriNia : PriteTix {
	public const string SettingsAssetName = "BelriNia";
	public const string SettingsAssetExtension = ".asset";



	//URLSchemes
	public string URLSchemes;

	
	private static BelriNia instance;
	public static BelriNia Instance {
		get {
			if(instance == null) {
				instance = Resources.Load(SettingsAssetName) as BelriNia;
				if(instance == null) {
					// Without the asset, a fresh unsaved instance is created and cached instead.
					instance = ScriptableObject.CreateInstance<BelriNia>();
				}
			}
			return instance;
		}
	}
}
