using AIPortableService2;

namespace SolneDex
{
    /// <summary>
    /// Структура аргументов события прикосновения к любому элементу, как вызванное пользователем приложения, так и автоматическое
    /// </summary>
    public class SPointerEventArgs
    {
        /// <summary>
        /// True - событие обработано, распространение события следует прекратить, если процесс распространения события предполагается. False - событие еще не обработано
        /// </summary>
        public bool Handled;

        /// <summary>
        /// Координаты указателя относительно элемента, получившего касание
        /// </summary>
        public SPoint Position;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public SPointerEventArgs() {}

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="iPosition">Координаты указателя относительно элемента, получившего касание</param>
        public SPointerEventArgs(SPoint iPosition)
        {
            // Handled starts as false, so the event counts as unhandled until a handler marks it.
            Position = iPosition;
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="iX">Координата X указателя, относительно элемента, получившего касание</param>
        /// <param name="iY">Координата Y указателя, относительно элемента, получившего касание</param>
        public SPointerEventArgs(double iX, double iY)
        {
            // The coordinates are relative to the element that received the touch, not to the
            // screen.
            Position = new SPoint(iX, iY);
        }
    }
}
