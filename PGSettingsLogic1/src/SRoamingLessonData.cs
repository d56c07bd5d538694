#region using

using System;
using PGUserDataDecl1;

#endregion

namespace PGSettingsLogic1
  {
  /// <summary>
  /// Данные об изучения Roaming-урока
  /// </summary>
  internal class SRoamingLessonData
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
    /// ID урока
    /// </summary>
    public Guid LessonID;


    /// <summary>
    /// Данные изучения словаря
    /// </summary>
    public SDictionaryRoamingUserData DictionaryRoamingUserData;

    /// <summary>
    /// Данные выполнения урока
    /// </summary>
    public SLessonTaskRoamingUserData LessonTaskRoamingUserData;
    }
  }
