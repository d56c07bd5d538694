namespace AIPortableService2
{
  // Цвета для состояний
  public class SStateColors
  {
    /// <summary> Обычное состояние
    /// </summary>
    public SColorSettings Normal;

    /// <summary> Назначение команды недоступно
    /// </summary>
    public SColorSettings Disabled;

    /// <summary> Нажатое состояние
    /// </summary>
    public SColorSettings Pressed;

    /// <summary> Устрой над элементом
    /// </summary>
    public SColorSettings Hot;

    /// <summary> Устройство указывает на жестом нажатие
    /// </summary>
    public SColorSettings HotPressed;
    
    /// <summary> Конструктор
    /// </summary>
    public SStateColors()
    {
      // Every state gets its own instance, so none of the five is null and changing one state's
      // colors does not affect another.
      Normal = new SColorSettings();
      Disabled = new SColorSettings();
      Pressed = new SColorSettings();
      Hot = new SColorSettings();
      HotPressed = new SColorSettings();
    }
  }
}
