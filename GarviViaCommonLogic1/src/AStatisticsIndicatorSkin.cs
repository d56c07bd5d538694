using AIPortableService2;
namespace GarviViaCommonLogic1
{
  /// <summary>Клиентская логика визуального компонента скина статистического индикатора показывающего целый процент.</summary>
  public abstract class AStatisticsIndicatorSkin : CContainer, IControlSizeLogic
  {
        /// <summary>Инициирует экземпляр класса AStatisticsIndicatorSkin.</summary>
        protected AStatisticsIndicatorSkin() : base()
        {
        }

    #region Functions

      #region Public

        /// <summary>Признак фиксированой ширины.</summary>
        /// <returns>True, если ширина фиксированая.</returns>
        public abstract bool IsFixedWidth();

        /// <summary>Признак фиксированой высоты.</summary>
        /// <returns>True, если высота фиксированая.</returns>
        public abstract bool IsFixedHeight();

        /// <summary>Вычислить фиксированную ширину.</summary>
        /// <returns>Ширина.</returns>
        public abstract double FixedWidthGet();
        

        /// <summary>Вычислить фиксированную высоту по указанной ширине.</summary>
        /// <param name="iWidth">Ширина.</param>
        /// <returns>Высота.</returns>
        public abstract double FixedHeightGet(double iWidth);

        /// <summary>Вычислить минимальную ширину.</summary>
        /// <returns>Ширина.</returns>
        public abstract double MinWidthGet();
        

        /// <summary>Вычислить минимальную высоту по указанной ширине.</summary>
        /// <param name="iWidth">Ширина.</param>
        /// <returns>Высота.</returns>
        public abstract double MinHeightGet(double iWidth);

        /// <summary>Обновить данные контроля представленные значениями.</summary>
        /// <param name="iData">Представление данных.</param>
        public abstract void DataRefresh(SStatisticsIndicatorSkinData iData);
      #endregion
    #endregion
  }
}
