/*
 * Provides a static wrapper that maps named key constants onto EncryptedPlayerPrefs int and float
 * storage; the rest of the game reads and writes progress and settings through GetData and SetData
 * with these keys.
 */
using UnityEngine;

public class SavingData
{
	/// <summary>
	/// Each value is the stored key string, so changing a value leaves any data saved under the old
	/// string unread.
	/// </summary>
	public const string GAME_VERSION = "GameVersion";
	public const string SOUND_ENABLE = "SoundEnable";
	public const string MUSIC_ENABLE = "MusicEnable";
	public const string ENVIRONMENT_COLOR = "EnvironmentColor";
	public const string BEST_SCORE = "BestScore";
	public const string COINS = "Coins";
	public const string TOTAL_SKINS = "TotalSkins";
	public const string OPEN_SKINS = "OpenSkins";
	public const string CURRENT_SKIN = "CurrentSkin";
	public const string NEW_SKIN_AVAILABLE_COUNTER = "NewSkinAvailableCounter";
	public const string SPECIAL_SKIN = "SpecialSkin";
	public const string VIDEO_COUNTER = "VideoCounter";
	public const string VIDEO_REWARDS = "VideoReward";
	public const string GIFT_COUNTER = "GiftCounter";
	public const string GIFT_REWARDS = "GiftReward";
	public const string SHARE_REWARDS = "ShareReward";
	public const string RATE_GAMES = "RateGames";
	public const string RATE_INTERVAL = "RateInterval";



	public const string EARN_GOOLD_PFB = "EarnGoldPFB";
	public const string EARN_GOOLD_PTW = "EarnGoldPTW";
	public const string EARN_GOOLD_DFB = "EarnGoldDFB";
	public const string EARN_GOOLD_DTW = "EarnGoldDTW";
	public const string EARN_GOOLD_SFB = "EarnGoldSFB";
	public const string EARN_GOOLD_RATE = "EarnGoldRate";
	public const string EARN_GOOLD_REVIEW = "EarnGoldSTW";


	public const string FIRST_RUN = "FirstRun";
	public const string HOP_ADS = "HopAds";
	public const string HOPTIC_EFFECT = "HopticEffet";
	public const string FACEBOOK_ENABLE = "FacebookEnable";
	public const string FACEBOOK_CONNECT = "FacebookConnect";
	public const string FACEBOOK_COUNTER = "FacebookCounter";

	public const string SPINNER_IS_USE = "SpinnerIsUse";

	public static int GetData(string key)
	{
		return EncryptedPlayerPrefs.GetInt(key);
	}

	/// <summary>
	/// RateApp uses this overload so that its first countdown starts from the given default when
	/// nothing is stored.
	/// </summary>
	public static int GetData(string key, int defaultData)
	{
		return EncryptedPlayerPrefs.GetInt(key, defaultData);
	}

	public static float GetFloatData(string key)
	{
		return EncryptedPlayerPrefs.GetFloat(key);
	}

	/// <summary>
	/// The overload is chosen by argument type, so a value stored as float must be read back with
	/// GetFloatData rather than GetData.
	/// </summary>
	public static void SetData(string key, int data)
	{
		EncryptedPlayerPrefs.SetInt(key, data);
	}

	public static void SetData(string key, float data)
	{
		EncryptedPlayerPrefs.SetFloat(key, data);
	}
}
