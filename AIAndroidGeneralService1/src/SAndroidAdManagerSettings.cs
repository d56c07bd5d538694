namespace AIAndroidGeneralService1 // Пространство имён.
{
/// <summary>
/// App-wide ad settings passed to the ad manager.
/// </summary>
public class SAndroidAdManagerSettings
{
    ////Структура запроса: [CLS].[FN]
    ////[CLS] - Класс, в котором объявлена данная функция, тип: SAndroidAdManagerSettings.
                        ////Объявление:
                        //// public class SAndroidAdManagerSettings
    ////[FN] - Элемент данных, тип: String.

    ////Описание:
    ////ID приложения.
public string ApplicationID ;
}
}
