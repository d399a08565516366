/*
 * Holds inspector-editable app, store, leaderboard, in-app purchase and social network identifiers
 * as public strings on a singleton. Headers group them into shared data, one section per store,
 * social networks and a test build. Every field starts with a placeholder string, so any value
 * left unset in the scene keeps that placeholder.
 */
using UnityEngine;
using HeavyDutyInspector;

public class URLS : MonoSingleton<URLS>
{
	

	/// <summary>
	/// The shared bundle identifier comes first. Each store section below holds an app id, a no-ads
	/// purchase id, a store link, a leaderboard id and an OTHER_APP link.
	/// </summary>
	[ComplexHeader ("Общие данные", Style.Box, Alignment.Center, ColorEnum.Yellow, ColorEnum.Yellow)]
	[Comment ("Бандл нейм", CommentType.Info,0)]
	public string BUNDLE_IDENTIFIER="BUNDLE_NAME";

	[ComplexHeader ("Данные для аппстора", Style.Box, Alignment.Center, ColorEnum.White, ColorEnum.White)]
	[Comment ("ИД приложения в аппсторе", CommentType.Info,0)]
	public string APPLE_ID="EMPTY";

	[Comment ("ИД инапа в аппсторе", CommentType.Info,0)]
	public string IAP_NO_ADS_PRODUCT_ID_APPLE="EMPTY";

	[Comment ("Ссылка в аппсторе", CommentType.Info,0)]
	public string APPLE_STORE="EMPTY_URL";

	[Comment ("лидерборд в аппсторе", CommentType.Info,0)]
	public string APPSTORE_LEADERBOARD="EMPTY";

	[Comment ("Ссылка на первую часть в аппсторе", CommentType.Info,0)]
	public string OTHER_APP_APPLE="EMPTY_URL";




	[ComplexHeader ("Данные для Гуглстора", Style.Box, Alignment.Center, ColorEnum.Green, ColorEnum.Green)]
	[Comment ("ИД приложения в гуглплее", CommentType.Info,0)]
	public string GOOGLEPLAY_ID="EMPTY";

	[Comment ("ИД инапа в гуглплее", CommentType.Info,0)]
	public string IAP_NO_ADS_PRODUCT_ID_GOOGLE="EMPTY";

	[Comment ("Ссылка в гуглплее", CommentType.Info,0)]
	public string GOOGLE_PLAY="EMPTY_URL";

	[Comment ("Лидерборд в гуглплее", CommentType.Info,0)]
	public string GOOPLEPLAY_LEADERBOARD="EMPRY";	

	[Comment ("Ссылка на первую часть в гуглплее", CommentType.Info,0)]
	public string OTHER_APP_GOOGLE="EMPTY_URL";




	/// <summary>
	/// The publisher and the developer each get two page fields and a second network's link. The id
	/// fields default to the same URL placeholder as the links.
	/// </summary>
	[ComplexHeader ("Данные для социальных сетей", Style.Box, Alignment.Center, ColorEnum.Blue, ColorEnum.Blue)]
	[Comment ("Издатель в фейсбуке", CommentType.Info,0)]
	public string PUBLISHER_FB="EMPTY_URL";
	[Comment ("Издатель в фейсбуке", CommentType.Info,0)]
	public string PUBLISHER_FB_ID="EMPTY_URL";
	[Comment ("Издатель в твиттере", CommentType.Info,0)]
	public string PUBLISHER_TW="EMPTY_URL";
	[Comment ("Разработчик в фейсбуке", CommentType.Info,0)]
	public string DEVELOPER_FB="EMPTY_URL";
	[Comment ("Разработчик в фейсбуке", CommentType.Info,0)]
	public string DEVELOPER_FB_ID="EMPTY_URL";
	[Comment ("Разработчик в твиттере", CommentType.Info,0)]
	public string DEVELOPER_TW="EMPTY_URL";

	/// <summary>
	/// Test-build values: a separate bundle identifier, one purchase id shared by both stores, and
	/// an app id and leaderboard id for each store.
	/// </summary>
	[Comment ("Бандл нейм", CommentType.Info,0)]
	[ComplexHeader ("данные для сборки тестового билда", Style.Box, Alignment.Center, ColorEnum.Red, ColorEnum.Red)]

	public string BUNDLE_IDENTIFIER_TEST="BUNDLE_NAME";


	[Comment ("ИД инапа в аппсторе и гуглплее", CommentType.Info,0)]
	public string IAP_NO_ADS_PRODUCT_ID_TEST="EMPTY";



	[Comment ("ИД приложения в аппсторе", CommentType.Info,0)]
	public string APPLE_ID_TEST="EMPTY";

	[Comment ("лидерборд в аппсторе", CommentType.Info,0)]
	public string APPSTORE_LEADERBOARD_TEST="EMPTY";



	[Comment ("ИД приложения в гуглплее", CommentType.Info,0)]
	public string GOOGLEPLAY_ID_TEST="EMPTY";

	[Comment ("Лидерборд в гуглплее", CommentType.Info,0)]
	public string GOOPLEPLAY_LEADERBOARD_TEST="EMPRY";



}
