namespace AIPortableService2
{
  /// <summary> Класс настроек шрифта
  /// </summary>
  public class SFontSettings
  {
    /// <summary> Семейство шрифтов
    /// </summary>
    public string FontFamily;

    /// <summary> Размер шрифта
    /// </summary>
    public double? FontSize;

    /// <summary> Растяжение шрифта
    /// </summary>
    public FontStretchTypesEnum? FontStretch;

    /// <summary> Флаг Italic
    /// </summary>
    public bool? Italic;

    /// <summary> Флаг Bold
    /// </summary>
    public bool? Bold;

    /// <summary> Высота строки
    /// </summary>
    public double? LineHeight;

    /// <summary> Стратегия размещения строк
    /// </summary>
    public LineStackingStrategyTypesEnum? LineStackingStrategy;
  }
}
