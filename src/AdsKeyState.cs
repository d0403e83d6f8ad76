/// <summary>
/// Which menu an ad button belongs to; AdsButtonCtrl picks its ad key from it.
/// </summary>
public enum AdsKeyState {
	NONE,
	MAIN_ADSKEY,
	SET_ADSKEY,
	SHOP_ADSKEY,
	BUILD_ADSKEY,
	PACK_ADSKEY,
	TASK_ADSKEY,
	PAUSE_ADSKEY
}
