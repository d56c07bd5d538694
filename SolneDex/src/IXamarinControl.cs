using System.Collections.Generic;
using Xamarin.Forms;

namespace SolneDex
{
    /// <summary>
    /// Интерфейс для переопределённых элементов управления Xamarin.Forms
    /// </summary>
    public interface IXamarinControl
    {
        /// <summary>
        /// Set while the control is being torn down.
        /// </summary>
        bool Disposing { get; set; }
        object Owner { get; set; }

        /// <summary>
        /// Null means no size set; the layouts then report zero size.
        /// </summary>
        Size? SizeRequest { get; set; }
        /// <summary>
        /// Exposes the live children collection, not a copy.
        /// </summary>
        IList<View> ChildrenGet();

        /// <summary>
        /// Переопределить обработку размеров потомка через свободную часть экрана
        /// </summary>
        bool OverrideChildSize { get; }
    }
}
