using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Сервис скинов.
    /// </summary>
    public static class CSkinService
    {
        #region Закрытые константы

        /// <summary>
        /// Maps each component key to a full type name. The text before the first '.' is also used
        /// as the assembly name: "Skins.Red.Manager" becomes assembly "Skins" and type
        /// "Skins.Red.Manager". The map starts empty, so every lookup made before Init fails.
        /// </summary>
        private static Dictionary<SComponent, String> mdicSkins = new Dictionary<SComponent, string>();

        #endregion

        #region Публичные методы

        /// <summary>
        /// Инициализация сервиса скинов.
        /// </summary>
        /// <param name="iSkins">
        /// Пары ключей скинов - реализаций из менеджера скинов.
        /// </param>
        public static void Init(Dictionary<SComponent, String> iSkins)
        {
            CExceptionService.MethodBodyProcess(null, MethodErrorHandleTypesEnum.Catch,
            () =>
            {
                // Stores the caller's dictionary itself, not a copy, so later changes the caller
                // makes to it are seen here. A null argument leaves TryGetValue to throw on the
                // first lookup.
                mdicSkins = iSkins;
            },
            new Object[,] { { "iSkins", iSkins } });
        }


        /// <summary>
        /// Выдает менеджер скинов по ключу скина.
        /// </summary>
        /// <param name="iSkin">
        /// Идентификатор скина.
        /// </param>
        /// <returns>Ссылка на объект класса "менеджер скинов".</returns>
        public static T SkinManagerGet<T>(ComponentSkinEnum iSkin) where T : ABaseSkinManager
        {
            T aobjSkinManager = null;
            // The wrapper returns whatever the lambda assigned, which stays null when the inner
            // call did not complete.
            CExceptionService.MethodBodyProcess(
            () =>
            {
                // A key without ForComponent only matches entries registered with a null
                // ForComponent, because SComponent equality treats null and any string as
                // different.
                aobjSkinManager = InternalSkinManagerGet<T>(new SComponent(iSkin), null);
            },
            new Object[,] { { "iSkin", iSkin } });
            return aobjSkinManager;
        }

        /// <summary>
        /// Выдает менеджер скинов по ключу скина.
        /// </summary>
        /// <param name="iSkin">
        /// Идентификатор скина.
        /// </param>
        /// <returns>Ссылка на объект класса "менеджер скинов".</returns>
        public static T SkinManagerGet<T>(ComponentSkinEnum iSkin, String iForComponent) where T : ABaseSkinManager
        {
            T aobjSkinManager = null;
            CExceptionService.MethodBodyProcess(
            () =>
            {
                // There is no fallback to the general skin key: if no entry exists for this exact
                // ForComponent, the lookup fails.
                aobjSkinManager = InternalSkinManagerGet<T>(new SComponent(iSkin, iForComponent), null);
            },
            new Object[,] { { "iSkin", iSkin }, { "iForComponent", iForComponent } });
            return aobjSkinManager;
        }

        /// <summary>
        /// Выдает менеджер скинов по ключу скина.
        /// </summary>
        /// <param name="iSkin">
        /// Идентификатор скина.
        /// </param>
        /// <returns>Ссылка на объект класса "менеджер скинов".</returns>
        public static T SkinManagerGet<T>(ComponentSkinEnum iSkin, Object iSkinSettings) where T : ABaseSkinManager
        {
            T aobjSkinManager = null;
            CExceptionService.MethodBodyProcess(
            () =>
            {
                aobjSkinManager = InternalSkinManagerGet<T>(new SComponent(iSkin), iSkinSettings);
            },
            new Object[,] { { "iSkin", iSkin }, { "iSkinSettings", iSkinSettings } });
            return aobjSkinManager;
        }

        /// <summary>
        /// Выдает менеджер скинов по ключу скина.
        /// </summary>
        /// <param name="iSkin">
        /// Идентификатор скина.
        /// </param>
        /// <returns>Ссылка на объект класса "менеджер скинов".</returns>
        public static T SkinManagerGet<T>(ComponentSkinEnum iSkin, String iForComponent, Object iSkinSettings) where T : ABaseSkinManager
        {
            T aobjSkinManager = null;
            CExceptionService.MethodBodyProcess(
            () =>
            {
                aobjSkinManager = InternalSkinManagerGet<T>(new SComponent(iSkin, iForComponent), iSkinSettings);
            },
            new Object[,] { {"iSkin", iSkin}, { "iForComponent", iForComponent }, { "iSkinSettings", iSkinSettings } });
            return aobjSkinManager;
        }

        /// <summary>
        /// Внутренний метод для выдачи менеджеров скинов по ключу скина, с выдачей блокирующих ошибок, если таковые выявятся.
        /// </summary>
        /// <param name="iComponent">
        /// Идентификатор скина для компонента.
        /// </param>
        /// <returns>Ссылка на объект класса "менеджер скинов".</returns>
        private static T InternalSkinManagerGet<T>(SComponent iComponent, Object iSkinSettings) where T : ABaseSkinManager
        {
            T aobjSkinManager = null;
            // In Precompile mode a failure runs the dispose callback below, which releases a
            // partly built manager and clears the result.
            CExceptionService.MethodBodyProcess(MethodErrorHandleTypesEnum.Precompile,
            () =>
            {
                String astrSkin;
                if (mdicSkins.TryGetValue(iComponent, out astrSkin))
                {
                    // If the stored name has no '.', IndexOf returns -1 and Substring throws
                    // ArgumentOutOfRangeException.
                    aobjSkinManager = AIPortableService2.CActivator.ObjectCreate<T>(
                        astrSkin.Substring(0, astrSkin.IndexOf('.')), astrSkin);
                    // Settings are applied even when null; the base SettingsApply ignores them.
                    aobjSkinManager.SettingsApply(iSkinSettings);
                }
                else
                {
                    // A missing key raises a system exception instead of returning null.
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
                }
            },
            new Object[,] { { "iComponent", iComponent }, { "iSkinSettings", iSkinSettings } },
            (Object AObjectDispose) =>
            {
                // Clearing the result means a manager whose SettingsApply failed is never handed
                // to the caller.
                CExceptionService.ObjectDispose(aobjSkinManager, true);
                aobjSkinManager = null;
            },
            null,
            null,
            null,
            null);
            return aobjSkinManager;
        }

        /// <summary>
        /// Выдает компонент по его идентификатору.
        /// </summary>
        /// <param name="iComponent">Идентификатор компонента.</param>
        /// <returns>Объект класса "компонент"</returns>
        public static T ComponentGet<T>(ComponentSkinEnum iComponent) where T : ABaseComponent
        {
            T aobjComponent = null;
            CExceptionService.MethodBodyProcess(
            () =>
            {
                aobjComponent = InternalComponentGet<T>(iComponent, null);
            },
            new Object[,] { { "iComponent", iComponent } });
            return aobjComponent;
        }

        /// <summary>
        /// Выдает компонент по его идентификатору с указанными настройками.
        /// </summary>
        /// <param name="iComponent">Идентификатор компонента.</param>
        /// <param name="iSettings">Настройки компонента.</param>
        /// <returns>Объект класса "компонент"</returns>
        public static T ComponentGet<T>(ComponentSkinEnum iComponent, Object iSettings) where T : ABaseComponent
        {
            T aobjComponent = null;
            CExceptionService.MethodBodyProcess(
            () =>
            {
                aobjComponent = InternalComponentGet<T>(iComponent, iSettings);
            },
            new Object[,] { { "iComponent", iComponent }, { "iSettings", iSettings } });
            return aobjComponent;
        }

        /// <summary>
        /// Выдает компонент по его идентификатору с указанными настройками, с выдачей блокирующих ошибок, если таковые выявятся.
        /// </summary>
        /// <param name="iComponent">Идентификатор компонента.</param>
        /// <param name="iSettings">Настройки компонента.</param>
        /// <returns>Объект класса "компонент"</returns>
        private static T InternalComponentGet<T>(ComponentSkinEnum iComponent, Object iSettings) where T : ABaseComponent
        {
            T aobjComponent = null;
            CExceptionService.MethodBodyProcess(MethodErrorHandleTypesEnum.Precompile,
            () =>
            {
                String astrComponent;
                // Components are looked up by the skin key alone; ForComponent is always null
                // here.
                if (mdicSkins.TryGetValue(new SComponent(iComponent), out astrComponent))
                {
                    aobjComponent = AIPortableService2.CActivator.ObjectCreate<T>(
                        astrComponent.Substring(0, astrComponent.IndexOf('.')), astrComponent);
                    aobjComponent.SettingsApply(iSettings);
                }
                else
                {
                    CExceptionService.SystemExceptionThrow("Компонент не задан.");
                }
            },
            new Object[,] { { "iComponent", iComponent }, { "iSettings", iSettings } },
            (Object AObjectDispose) =>
            {
                CExceptionService.ObjectDispose(aobjComponent, true);
                aobjComponent = null;
            },
            null,
            null,
            null,
            null);
            return aobjComponent;
        }

        #endregion
    }
}
