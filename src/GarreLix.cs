/*
 * Provides one shared settings object, loaded lazily from Resources by name on first access and
 * cached in a static field.
 */
using UnityEngine;
using MelviRia;

public class GarreLix : PriteTix
{
	public const string SettingsAssetName = "GarreLix";
	public const string SettingsAssetExtension = ".asset";

	
	private static GarreLix instance;
	public static GarreLix Instance {
		get {
			if(instance == null) {
				instance = Resources.Load(SettingsAssetName) as GarreLix;
				if(instance != null)
					Debug.Log("GarreLix Resources Loaded!!");

				// Falls back to a fresh unsaved instance, so the accessor never returns null.
				if(instance == null) {
					// If not found, autocreate the asset object.
					instance = ScriptableObject.CreateInstance<GarreLix>();
				}
			}
			return instance;
		}
	}


}
