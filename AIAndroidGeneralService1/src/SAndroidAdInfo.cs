namespace AIAndroidGeneralService1 // Пространство имён.
{
/// <summary>
/// Per-ad-unit state: unit id, which ad kind is used, the ad object, its listener and the request
/// builder.
/// </summary>
internal class SAndroidAdInfo
{
    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdInfo.
                        ////Объявление:
                        //// internal class SAndroidAdInfo
    ////[FN] - Элемент данных, тип: String.

    ////Описание:
    ////Id рекламного блока.
public string AdUnitID ;

    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdInfo.
                        ////Объявление:
                        //// internal class SAndroidAdInfo
    ////[FN] - Элемент данных, тип: Boolean.

    ////Описание:
    ////Признак рекламного видеобаннера с вознаграждением.
public bool IsRewardVideoBanner ;

    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdInfo.
                        ////Объявление:
                        //// internal class SAndroidAdInfo
    ////[FN] - Элемент данных, тип: IRewardedVideoAd.

    ////Описание:
    ////Объект рекламного видеобаннера.
public Android.Gms.Ads.Reward.IRewardedVideoAd AdRewardedVideoObject ;
    
    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdInfo.
                        ////Объявление:
                        //// internal class SAndroidAdInfo
    ////[FN] - Элемент данных, тип: InterstitialAd.

    ////Описание:
    ////Объект рекламного банера.
public Android.Gms.Ads.InterstitialAd AdInterstitialObject ;
    
    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdInfo.
                        ////Объявление:
                        //// internal class SAndroidAdInfo
    ////[FN] - Элемент данных, тип: CAndroidAdListener.

    ////Описание:
    ////Объект слушателя объекта рекламного видеобаннера.
public CAndroidAdListener AdListener ;
    
    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdInfo.
                        ////Объявление:
                        //// internal class SAndroidAdInfo
    ////[FN] - Элемент данных, тип: AdRequest.Builder.

    ////Описание:
    ////Объект строителя запроса рекламного блока.
public Android.Gms.Ads.AdRequest.Builder AdRequestBuilder ;
}
}
