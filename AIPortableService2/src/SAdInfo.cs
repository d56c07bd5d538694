using System;

namespace AIPortableService2
{
  /// <summary>
  /// Информация об рекламном блоке.
  /// </summary>
  internal class SAdInfo
  {
    /// <summary>
    /// Идентификатор, генерируемый Mobile Ads UI, который служит для точной идентификации рекламных форматов.
    /// </summary>
    public String AdUnitID;

    /// <summary>
    /// Boolean указатель для проигрывания видеорекламы. True, если видеорекламу,
    /// false, если добавляется прерванный доходный рекламный блок.
    /// </summary>
    public Boolean IsRewardVideoBanner;

    /// <summary>
    /// Дата начала показа рекламного блока.
    /// </summary>
    public DateTime? ShowBeginDate;

    /// <summary>
    /// Дата, когда нужно выполнить запрос на показ рекламы.
    /// </summary>
    public DateTime? DelayedAdLoadDate;

    /// <summary>
    /// Дата, когда была подана заявка на загрузку реклы.
    /// </summary>
    public DateTime? LoadBeginDate;
  }
}
