namespace AIPortableService2
{
  // Параметры элемента иконки
  public class SIconElementSettings
  {
    /// <summary> Ссылка на геометрию
    /// </summary>
    public string Path;

    /// <summary> Цвет заполнения геометрии
    /// </summary>
    public uint? FillColor;

    /// <summary> Цвет границы геометрии
    /// </summary>
    public uint? BorderColor;

    /// <summary> Ширина границы геометрии
    /// </summary>
    public double? BorderWidth;

    /// <summary> Z-order геометрии
    /// </summary>
    public int? ZOrder;

    /// <summary> Конструктор
    /// </summary>
    public SIconElementSettings()
    { }

    /// <summary> Конструктор
    /// </summary>
    public SIconElementSettings(string iPath, uint? iFillColor)
      : this(iPath, iFillColor, null, null, null)
    { }

    /// <summary> Конструктор
    /// </summary>
    public SIconElementSettings(SIconElementSettings iSource)
      : this(iSource.Path, iSource.FillColor, iSource.BorderColor, iSource.BorderWidth, iSource.ZOrder)
    { }

    /// <summary> Конструктор
    /// </summary>
    public SIconElementSettings(string iPath, uint? iFillColor, uint? iBorderColor, double? iBorderWidth, int? iZOrder)
    {
      // The copy constructor and the two-argument constructor both chain here. A copy takes the
      // five field values as they stand, and the two-argument form leaves BorderColor, BorderWidth
      // and ZOrder null.
      Path = iPath;
      FillColor = iFillColor;
      BorderColor = iBorderColor;
      BorderWidth = iBorderWidth;
      ZOrder = iZOrder;
    }
  }
}
