using System.Collections.Generic;
using Xamarin.Forms;
using AIPortableService2;

namespace XARoundedRect1
{
   /// <summary>
/// Настройки для прямоугольника со скруглёнными углами.
/// </summary>
public class SRoundedRectSettings
{
    /// <summary>Опционально. Цвет окантовки (края).</summary>
    public Color BorderColor;
    /// <summary>Опционально. Цвет заливки.</summary>
    public Color FillColor;
    /// <summary>Опционально. Толщина окантовки (краёв).</summary>
    public double BorderWidth;
    /// <summary>Опционально. Горизонтальный радиус закруглений углов.</summary>
    public double RadiusX;
    /// <summary>Опционально. Вертикальный радиус закруглений углов.</summary>
    public double RadiusY;
    
    /// <summary>Опционально. Имеет ли прямоугольник тень.</summary>
    public bool HasShadow;
    /// <summary>Опционально. Цвет тени.</summary>
    public Color ShadowColor;
    /// <summary>Опционально. Толщина тени в пикселях.</summary>
    public double ShadowWidth;
    /// <summary>Опционально. Смещение тени относительно прямоугольника в пикселях.</summary>
    public SPoint ShadowOffset;
    
    /// <summary>Опционально. Имеет ли прямоугольник градиентную заливку.</summary>
    public bool HasGradient;
    /// <summary>Опционально. Начало пути градиента.</summary>
    public SPoint Start;
    /// <summary>Опционально. Конец пути градиента.</summary>
    public SPoint End;
    /// <summary>Start.X, Start.Y, End.X, End.Y as single values.</summary>
    public double XStart { get { return Start.X; } set { Start.X = value; } }
    public double YStart { get { return Start.Y; } set { Start.Y = value; } }
    public double XEnd { get { return End.X; } set { End.X = value; } }
    public double YEnd { get { return End.Y; } set { End.Y = value; } }
    /// <summary>Опционально. Список цветов, используемый в этом градиенте.</summary>
    public List<Color> GradientColors;
    /// <summary>Опционально. Список точек на пути градиента, которые указывают где какой цвет должен начинаться в конечном градиенте.</summary>
    public List<double> GradientStops;
    
    /// <summary>Опционально. имеет ли прямоугольник дугу по центру.</summary>
    public bool HasArc;
    /// <summary>Опционально. Цвет дуги по центру прямоугольника со скруглёнными углами.</summary>
    public Color ArcColor;
    /// <summary>Опционально. Угол дуги по центру прямоугольника со скруглёнными углами.</summary>
    public double ArcAngle;
}
}
