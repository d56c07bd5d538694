using System;

namespace SolneDex
{
    /// <summary>
    /// Структура настроек обработчика событий указателя
    /// </summary>
    public class SPointerHandlerSettings
    {
        /// <summary>
        /// True - обработчик может возбуждать события Drag and Drop
        /// </summary>
        public bool CanRaiseDragEvents;

        /// <summary>
        /// True - обработчик может возбуждать события двойного касания пальцем
        /// </summary>
        public bool RaisePressedOnDoubleTapEvent;

        /// <summary>
        /// True - обработчик может возбуждать повторные касания
        /// </summary>
        public bool CanRaiseRepeatTapEvents;

        /// <summary>
        /// Интервал времени между первым и вторым касанием элемента
        /// </summary>
        public TimeSpan RepeatTapsFirstInterval;

        /// <summary>
        /// Интервал времени между связанными касаниями при повторных касаниях
        /// </summary>
        public TimeSpan RepeatTapsInterval;
    }
}
