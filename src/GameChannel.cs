	/// <summary>
	/// 游戏渠道
	/// </summary>
public enum GameChannel {
	/// <summary>
	/// No member has an explicit value, so each one's number is its position counting from Default
	/// at 0, and inserting or reordering members changes every later value.
	/// </summary>
	Default,
	Inner,
	AppStore,
	Ios91,
	Tongbutui,
	PP,
	Kuaiyong,
	Android91,
	AndroidAnySDK,
	AndroidUC,
	AndroidXIAOMI,
	Android49U,
	Android360,
	AndroidMM,
	AndroidDUOKU,
	WDJ,
	AndroidDANGLE,
	AndroidANZHI,
	AndroidQQ,
	AndroidGG,
	AndroidOppo,
	AndroidMOGO,
	AndroidBBG,
	AndroidGfan,
	Android37wan,
	YYH,
	Android7725,
	AndroidHW,
	A6637,
	GinLi,
	PPS,
	Umi,
	kupai,
	lenovo,
	HTC,
	soha,
	caimi,
};
