/*
 * Three button skin factories, the targets named by type string in
 * CMessageBoxSkinManager.ButtonSkinManagerGet for default, cancel and plain buttons. Each
 * ButtonSkinGet builds a new UCButtonSkin, so the three classes differ only in the type recorded
 * for exception handling; a button's look comes from the SButtonSkinSettings passed to
 * UCButtonSkin.SettingsApply, where StateChange later reads IsDefault to choose colors. Every
 * factory method runs BeforeBodyProcess, records a body failure through MethodExceptionCreate,
 * disposes the half-built skin inside finally when that failure exists, gathers cleanup errors in
 * a composite list and ends with AfterFinalizerProcess.
 */
using AIPortableService2;
using System;
using XAMessageBox1;

namespace PGXamarinMessageBoxSkin2
{
    /// <summary>
    /// Factory for cancel buttons. UCButtonSkin.StateChange never reads IsCancel, so a cancel
    /// button that is not also default uses the same ButtonColors as a plain button.
    /// </summary>
    public class CCancelButtonSkinManager : XAButton1.AButtonSkinManager
    {
        #region Реализация методов базового класса
        /// <summary>
        /// Returns a new UCButtonSkin on every call; that skin has no label and no settings until
        /// SettingsApply runs on it.
        /// </summary>
        public override XAButton1.AButtonSkin ButtonSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            // The only line in this method that differs from the matching line in the other two
            // factories.
            Type vloObject_Type = typeof(CCancelButtonSkinManager);
            string vloMethod_Name = "ButtonSkinGet()";
            XAButton1.AButtonSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                // Entry call in ArgumentsCheckRequired mode, the same mode the message box manager
                // uses.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин кнопки
                vloResult = new UCButtonSkin();
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                //Запомнить ошибку
                vloAddException = GalroRio.CExceptionService.MethodExceptionCreate(vloPrevErrorHandle, excException);
            }

            finally
            {
                // Стандартная финализация метода
                try
                {
                    //Открыть сборный конечный список исключений
                    vloChildException = GalroRio.CExceptionService.CompositeExceptionOpen();

                    //Если произошла ошибка
                    try
                    {
                        // vloAddException is set only by the catch above, so disposal happens only
                        // after a failed body.
                        if (vloAddException != null)
                        {
                            // Выгрузить объект управляемыми средствами
                            GalroRio.CExceptionService.ObjectDispose(vloResult, true);
                        }
                    }

                    // Перехватить исключение, если оно возникло
                    catch (Exception excException)
                    {
                        // A disposal error joins the composite list opened just before, leaving
                        // vloAddException as the primary failure.
                        GalroRio.CExceptionService.CompositeExceptionElementAdd(vloChildException, excException);
                    }
                }

                // Перехватить исключение, если оно возникло
                catch (Exception excException)
                {
                    // Catches a failure of the cleanup steps themselves and passes it on as the
                    // finalizer exception.
                    vloException = excException;
                }

                // Обработать исключение на пересылку и на рестарт ядра, если есть
                GalroRio.CExceptionService.AfterFinalizerProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloAddException, vloChildException, vloException, vloCallParams);
            }

            // Вернуть результат
            return vloResult;
        }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Holds no state, so instances are interchangeable.
        /// </summary>
        public CCancelButtonSkinManager()
        {
        }
        #endregion
    }

    /// <summary>
    /// Factory for the default button. CMessageBoxSkinManager names this class only when iIsDefault
    /// is true, and the settings in that reference then have IsDefault true, which makes
    /// UCButtonSkin.StateChange pick DefaultButtonColors.
    /// </summary>
    public class CDefaultButtonSkinManager : XAButton1.AButtonSkinManager
    {
        #region Реализация методов базового класса
        /// <summary>
        /// Same construction and cleanup sequence as the cancel factory, returning a plain
        /// UCButtonSkin.
        /// </summary>
        public override XAButton1.AButtonSkin ButtonSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            // Each factory passes its own type here; copying the method into another class needs
            // this line changed.
            Type vloObject_Type = typeof(CDefaultButtonSkinManager);
            string vloMethod_Name = "ButtonSkinGet()";
            XAButton1.AButtonSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                // Entry call; the body below is the single constructor call, so any failure comes
                // from building the skin.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин кнопки
                vloResult = new UCButtonSkin();
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                //Запомнить ошибку
                vloAddException = GalroRio.CExceptionService.MethodExceptionCreate(vloPrevErrorHandle, excException);
            }

            finally
            {
                // Стандартная финализация метода
                try
                {
                    //Открыть сборный конечный список исключений
                    vloChildException = GalroRio.CExceptionService.CompositeExceptionOpen();

                    //Если произошла ошибка
                    try
                    {
                        // Dispose only when the body recorded a failure; a successful build is
                        // returned as is.
                        if (vloAddException != null)
                        {
                            // Выгрузить объект управляемыми средствами
                            GalroRio.CExceptionService.ObjectDispose(vloResult, true);
                        }
                    }

                    // Перехватить исключение, если оно возникло
                    catch (Exception excException)
                    {
                        // Kept in the composite list so the finally block goes on to the finalizer
                        // call.
                        GalroRio.CExceptionService.CompositeExceptionElementAdd(vloChildException, excException);
                    }
                }

                // Перехватить исключение, если оно возникло
                catch (Exception excException)
                {
                    // A failure of the list handling itself becomes vloException for
                    // AfterFinalizerProcess.
                    vloException = excException;
                }

                // Обработать исключение на пересылку и на рестарт ядра, если есть
                GalroRio.CExceptionService.AfterFinalizerProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloAddException, vloChildException, vloException, vloCallParams);
            }

            // Вернуть результат
            return vloResult;
        }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Stateless; nothing to initialise.
        /// </summary>
        public CDefaultButtonSkinManager()
        {
        }
        #endregion
    }

    /// <summary>
    /// Factory chosen when a button is neither default nor cancel; its skins take the plain
    /// ButtonColors group for their box type.
    /// </summary>
    public class CNormalButtonSkinManager : XAButton1.AButtonSkinManager
    {
        #region Реализация методов базового класса
        /// <summary>
        /// Identical sequence to the other two factories, returning a new UCButtonSkin each time.
        /// </summary>
        public override XAButton1.AButtonSkin ButtonSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            // The class-specific type that distinguishes this method's exception reports from the
            // sibling factories.
            Type vloObject_Type = typeof(CNormalButtonSkinManager);
            string vloMethod_Name = "ButtonSkinGet()";
            XAButton1.AButtonSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин кнопки
                vloResult = new UCButtonSkin();
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                //Запомнить ошибку
                vloAddException = GalroRio.CExceptionService.MethodExceptionCreate(vloPrevErrorHandle, excException);
            }

            finally
            {
                // Стандартная финализация метода
                try
                {
                    //Открыть сборный конечный список исключений
                    vloChildException = GalroRio.CExceptionService.CompositeExceptionOpen();

                    //Если произошла ошибка
                    try
                    {
                        // Disposal is attempted only after a recorded failure; vloResult may still
                        // be null at that point if the constructor threw.
                        if (vloAddException != null)
                        {
                            // Выгрузить объект управляемыми средствами
                            GalroRio.CExceptionService.ObjectDispose(vloResult, true);
                        }
                    }

                    // Перехватить исключение, если оно возникло
                    catch (Exception excException)
                    {
                        // A disposal error is collected, not thrown, so AfterFinalizerProcess
                        // still runs.
                        GalroRio.CExceptionService.CompositeExceptionElementAdd(vloChildException, excException);
                    }
                }

                // Перехватить исключение, если оно возникло
                catch (Exception excException)
                {
                    // Failure of the composite list handling, passed on as the finalizer
                    // exception.
                    vloException = excException;
                }

                // Обработать исключение на пересылку и на рестарт ядра, если есть
                GalroRio.CExceptionService.AfterFinalizerProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloAddException, vloChildException, vloException, vloCallParams);
            }

            // Вернуть результат
            return vloResult;
        }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Stateless; nothing to initialise.
        /// </summary>
        public CNormalButtonSkinManager()
        {
        }
        #endregion
    }
}
