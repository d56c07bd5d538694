/*
 * Keeps one SAdManagerState as a log of at most 100 entries, which Init recreates. StateAdd
 * appends an entry stamped with UTC time, trimming the oldest entries first. StateGet returns
 * CSerializer.ObjectClone of the state. Both lock the state object itself, and before Init both do
 * nothing, with StateGet returning null.
 */
using GalroRio;
using System;

namespace AIPortableService2
{
  /// <summary>
  /// Логика состояния менеджера
  /// </summary>
  public static class CAdManagerStateLogic
  {
    #region Константы

    /// <summary>
    /// Количество сохраняемых записей
    /// </summary>
    const Int32 LOG_SIZE = 100;

    #endregion

    #region Закрытые поля

    /// <summary>
    /// Состояние менеджера
    /// </summary>
    static SAdManagerState mclsState;
    
    #endregion
    
    #region Публичные функции

    /// <summary>
    /// Инициализация счетчика.
    /// </summary>
    public static void Init()
    {

      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManagerStateLogic), "Init()", ref lclsCloseErrorInfo);

        // Any previous log is dropped, and the lock target changes with it, because both other
        // methods lock on this object.
        mclsState = new SAdManagerState();
      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
      
    }

    /// <summary>
    /// Возвращает состояние счетчика.
    /// </summary>
    /// <returns> Состояние счетчика.</returns>
    public static SAdManagerState StateGet()
    {

      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = null;
      SAdManagerState lfrrResult = null;
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManagerStateLogic), "StateGet()", ref lclsCloseErrorInfo);

        // lfrrResult stays null until Init; ObjectClone runs inside the lock, so StateAdd cannot
        // change the list while it is being read.
        if (mclsState != null)
          lock (mclsState)
            lfrrResult = CSerializer.ObjectClone(mclsState);

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);

      return lfrrResult;
    }

    /// <summary>
    /// Добавление записи в лог состояния.
    /// </summary>
    /// <param name="iAdUnitID">Идентификатор рекламного блока.</param>
    /// <param name="iItemType">Тип записи.</param>
    /// <param name="iItemParams">Параметры.</param>
    public static void StateAdd(String iAdUnitID, String iItemType, String iItemParams)
    {

      IExceptionHandle lclsThis = null;
      Object[,] lparrParams = new object[,] { { "iAdUnitID", iAdUnitID }, { "iItemType", iItemType }, { "iItemParams", iItemParams } };
      System.Exception lfrrErrorInfo = null;
      CException lfrrErrorInServiceChach = null;
      CException lclsCloseErrorInfo = null;

      try
      {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis,
                             typeof(CAdManagerStateLogic), "StateAdd(System.String, System.String, System.String)", ref lclsCloseErrorInfo);

        if (mclsState != null)
        {
          // This is the same lock object as in StateGet, so readers never see the list between
          // trimming and appending.
          lock (mclsState)
          {
            // Trimming leaves room for exactly one new entry. With 100 entries, RemoveRange(0, 100
            // - 100 + 1) drops the oldest one and the add brings the count back to 100; with 105
            // entries it drops 6. The oldest entries sit at index 0 because entries are only ever
            // appended.
            if (mclsState.Items.Count >= LOG_SIZE)
              mclsState.Items.RemoveRange(0, mclsState.Items.Count - LOG_SIZE + 1);

            SAdManagerStateItem lclsItem = new SAdManagerStateItem();

            lclsItem.AdUnitID = iAdUnitID;
            lclsItem.ItemType = iItemType;
            // Entries are stamped in UTC, whereas the SAdInfo times in CAdManager use local
            // DateTime.Now.
            lclsItem.ItemDate = DateTime.UtcNow;
            lclsItem.ItemParams = iItemParams;

            mclsState.Items.Add(lclsItem);
          }
        }

      }
      catch (System.Exception lclsException)
      {
        lfrrErrorInfo = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodWithOutObjectCreate, lclsThis, lfrrErrorInfo,
                              lclsCloseErrorInfo, lparrParams, lfrrErrorInServiceChach);
    }
    
    #endregion
    
  }
}
