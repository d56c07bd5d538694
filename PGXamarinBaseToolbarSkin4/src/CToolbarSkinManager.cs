/*
 * Supplies toolbar skins and keeps them in step with their settings. SettingsApply stores an
 * SToolbarSkinSettings object and, if a toolbar already exists, passes it on. ToolBarSkinGet
 * builds a new UCBaseToolbarSkin, hands it the stored settings and keeps it as the live toolbar,
 * so the two calls may come in either order. ButtonSkinManagerGet picks one button's settings by
 * position for a reference to CButtonSkinManager, and ChildObjectsDispose releases the kept
 * toolbar. Every method catches its exceptions and passes them to the closing After call of the
 * exception service.
 */
using System;
using GalroRio;
using AIPortableService2;
using XAToolBar1;

using MethodErrorHandleTypesEnum = GalroRio.MethodErrorHandleTypesEnum;
using ExceptionService = GalroRio.CExceptionService;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Менеджер внешних элементов управления типа панель кнопок.
    /// </summary>
    public class CToolbarSkinManager : AToolBarSkinManager, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Holds the last settings given to SettingsApply and is null until then; the same object
        /// is passed to every toolbar, so its button list is shared with them.
        /// </summary>
        SToolbarSkinSettings mclsSettings;

        /// <summary>
        /// Holds the toolbar made by the most recent ToolBarSkinGet; SettingsApply updates it and
        /// ChildObjectsDispose releases it.
        /// </summary>
        UCBaseToolbarSkin mclsToolbar;

        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Настройки.
        /// </summary>
        /// <param name="iSettings">Структура настроек интерфейса.</param>
        /// <remarks>
        /// Необходимо вызывать после конструктора.
        /// </remarks>
        /// <created>30.04.2015</created>
        /// <changed>30.04.2015</changed>
        /// --------------------------------------------------------------------------------
        public override void SettingsApply(object iSettings)
        {
            // Parameter name and value pairs handed to AfterBodyProcess.
            object[,] объектыМетода = new object[,] { { "iSettings", iSettings } };

            const string имяМетода = "SettingsApply(System.Object)";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(CToolbarSkinManager), имяМетода, ref составноеИсключение);

                // Сохраняем настройки для последующих созданий панели.
                mclsSettings = (SToolbarSkinSettings)iSettings;

                // A failed cast throws before this point and leaves the old settings in place,
                // while a null argument casts fine and is stored as null. Only an existing toolbar
                // is updated here; a later ToolBarSkinGet picks the settings up itself.
                if (mclsToolbar != null)
                    mclsToolbar.SettingsChanged(mclsSettings);
            }
            catch (System.Exception внешнееИсключение)
            {
                // The error is kept for AfterBodyProcess, which runs in both outcomes.
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Получить экземпляр внешнего элемента управления.
        /// </summary>
        /// <returns>Вид панели кнопок.</returns>
        /// <created>01.05.2015</created>
        /// <changed>25.05.2015</changed>
        /// --------------------------------------------------------------------------------
        public override AToolBarSkin ToolBarSkinGet()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "ToolBarSkinGet()";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody, this, typeof(CToolbarSkinManager),
                                                   имяМетода, ref составноеИсключение);

                // Each call builds a fresh toolbar and makes it the one that SettingsApply will
                // update.
                mclsToolbar = new UCBaseToolbarSkin();

                // Settings are pushed before the toolbar is returned, so it has them for layout;
                // if SettingsApply has not run yet, this passes null.
                mclsToolbar.SettingsChanged(mclsSettings);

                // The return value is fixed here; the finally block still runs afterwards but
                // touches the toolbar only on error.
                return mclsToolbar;
            }
            catch (System.Exception внешнееИсключение)
            {
                исключениеМетода = ExceptionService.MethodExceptionCreate(this, внешнееИсключение);
                // On failure the caller gets null, and the finally block below releases whatever
                // the field holds.
                return null;
            }
            finally
            {
                try
                {
                    составноеИсключение = ExceptionService.CompositeExceptionOpen();

                    try
                    {
                        if (исключениеМетода != null)
                        {
                            // Разрушить объект в случае ошибки, чтобы не было утечки памяти.
                            // Объект является создаваемым возвращаемым значением.
                            ExceptionService.ObjectDispose(mclsToolbar, true);
                            // Clearing the field keeps a later SettingsApply from reaching a
                            // disposed toolbar.
                            mclsToolbar = null;
                        }
                    }
                    catch (System.Exception вложенноеИсключение)
                    {
                        ExceptionService.CompositeExceptionElementAdd(составноеИсключение, вложенноеИсключение);
                    }
                }
                catch (System.Exception ошибкаОткрытияCOMплексногоИсключения)
                {
                    исключение = ошибкаОткрытияCOMплексногоИсключения;
                }

                // Receives the method error, the cleanup errors and any error from opening the
                // composite together.
                ExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.MethodBody,
                    this, исключениеМетода, составноеИсключение, исключение, объектыМетода);
            }
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Получить строку для динамического создания менеджера видов кнопок.
        /// </summary>
        /// <param name="iPosition">Позиция кнопки на панели.</param>
        /// <created>29.05.2015</created>
        /// <changed>29.05.2015</changed>
        /// --------------------------------------------------------------------------------
        public override SDynamicReference ButtonSkinManagerGet(long iPosition)
        {
            object[,] объектыМетода = new object[,] { { "iPosition", iPosition } };

            const string имяМетода = "ButtonSkinManagerGet(System.Int64)";

            SDynamicReference результат = null;
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                                   this, typeof(CToolbarSkinManager), имяМетода, ref составноеИсключение);

                // The position indexes ButtonSkinSettings directly, so valid values run from 0 to
                // Count - 1; position 2 sends the third entry's settings with the reference. An
                // out-of-range position or missing settings throws, and результат stays null.
                результат = new SDynamicReference("PGXamarinBaseToolbarSkin4", "PGXamarinBaseToolbarSkin4.CButtonSkinManager",
                                                  mclsSettings.ButtonSkinSettings[(int)iPosition]);
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
            return результат;
        }


        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Разрушить дочерние объекты.
        /// </summary>
        /// <created>28.04.2015</created>
        /// <changed>28.04.2015</changed>
        /// <seealso cref="IDisposableObject"/>
        /// --------------------------------------------------------------------------------
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            object[,] объектыМетода = null;

            const string имяМетода = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeChildObjects,
                                                   this, typeof(CToolbarSkinManager), имяМетода, ref составноеИсключение);

                // The toolbar is the only child object; the field is cleared after release, so
                // SettingsApply stops updating it.
                ExceptionService.ObjectDispose(mclsToolbar, true);
                mclsToolbar = null;
            }
            catch (System.Exception внешнееИсключение)
            {
                исключение = внешнееИсключение;
            }

            ExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeChildObjects,
                                              this, исключение, составноеИсключение, объектыМетода, исключениеМетода);
        }
    }
}
