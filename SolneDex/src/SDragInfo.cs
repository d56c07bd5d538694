using AIPortableService2;

namespace SolneDex
{
    /// <summary>
    /// Структура с информацией для Drag and Drop
    /// </summary>
    public class SDragInfo
    {
        /// <summary>
        /// Позиция указателя в момент начала перетаскивания
        /// </summary>
        public SPoint StartPointerPosition;

        /// <summary>
        /// Позиция перетаскиваемого элемента в момент начала перетаскивания
        /// </summary>
        public SPoint StartElementPosition;

        /// <summary>
        /// Абсолютная позиция указателя в момент начала перетаскивания
        /// </summary>
        public SPoint AbsoluteStartPointerPosition;

        /// <summary>
        /// Абсолютная позиция перетаскиваемого элемента в момент начала перетаскивания
        /// </summary>
        public SPoint AbsoluteStartElementPosition;

        /// <summary>
        /// Смещение позиции указателя от начала координат перетаскиваемого элемента
        /// </summary>
        public SPoint PointerOffset;
    }
}
