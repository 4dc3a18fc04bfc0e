/*
 * Stores ad-related settings: static flags and ID strings shared by all code, plus per-instance
 * inspector fields. Its Start and showInterstitial bodies are empty, so the class itself never
 * acts on these values.
 */
using UnityEngine;
public class AD_tools2: MonoBehaviour
{
	public static bool prikazan_splash_intetstitial;
	public string appVersion = "1.0";
	public string appId = string.Empty;
	public string zoneId = string.Empty;
	private string gameID = "YOUR_GAME_ID";
	public GameObject videoZone;
	
	public int currencyAmount;
	private void Start() { }
	public static string admob_ulaz = string.Empty;
	public static string pozicija_za_reklamu = string.Empty;
	public static string aktivan_deo_igre = "splash";
	private static string p_adc_reward_video = string.Empty;

	public static string adc_adAppId = string.Empty;
	public static string adc_adUnitId = string.Empty;

	public static bool adc_init;
	public static void showInterstitial(string lokacija)
	{
	}
	public static bool reklamaUToku = false;
	public static bool isBannerLoaded = false;
}
