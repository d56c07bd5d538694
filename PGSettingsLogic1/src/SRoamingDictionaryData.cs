#region using

using System;
using System.Collections.Generic;
using PGUserDataDecl1;

#endregion

namespace PGSettingsLogic1
  {
  /// <summary>
  /// Данные об изучения Roaming-словаря
  /// </summary>
  internal class SRoamingDictionaryData
    {
    /// <summary>
    /// ID устройства
    /// </summary>
    public Guid DeviceID;

    /// <summary>
    /// ID пользователя, которому принадежит данное устройство.
    /// </summary>
    public Guid UserID;

    /// <summary>
    /// ID контента
    /// </summary>
    public string ContentShortID;

    /// <summary>
    /// ID словаря
    /// </summary>
    public string DictionaryShortID;

    /// <summary>
    /// Данные изучения
    /// </summary>
    public SNewDictionaryRoamingUserData LearnRoamingUserData;

    /// <summary>
    /// Словарь с данными изучения для каждого круга изучения
    /// </summary>
    public Dictionary<Guid, SNewDictionaryLearnRoundRoamingUserData> LearnRoundRoamingUserDatas;

    /// <summary>
    /// Словарь с данными выполнения для каждого экзамена
    /// </summary>
    public Dictionary<Guid, SNewDictionaryExamRoamingUserData> ExamRoamingUserDatas;
    #region .ctor

    /// <summary>
    /// ctor
    /// </summary>
    public SRoamingDictionaryData()
      {
      // Both maps start empty so per-round and per-exam data can be added by Guid without a null
      // check; adding a Guid that is already present throws.
      LearnRoundRoamingUserDatas = new Dictionary<Guid, SNewDictionaryLearnRoundRoamingUserData>();
      // LearnRoamingUserData is not created here and stays null until assigned.
      ExamRoamingUserDatas = new Dictionary<Guid, SNewDictionaryExamRoamingUserData>();
      }
    #endregion

    }
  }
