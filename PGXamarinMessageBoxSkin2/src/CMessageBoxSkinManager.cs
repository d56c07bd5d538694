/*
 * Supplies the message box skin and, for each button, a dynamic reference to one of this
 * assembly's button skin factories, chosen by the button's default and cancel flags. The reference
 * carries an SButtonSkinSettings filled from the caller's arguments, so the factories in
 * CPGXamarinMessageBoxSkin1.cs only build a UCButtonSkin while caption, box type and flags travel
 * alongside. Every method uses the same bracket: BeforeBodyProcess on entry, any exception caught
 * into a local instead of escaping, then a closing AfterBodyProcess or AfterFinalizerProcess call
 * that receives the captured exception, the signature string and the named call arguments.
 */
using AIPortableService2;
using System;
using XAMessageBox1;

namespace PGXamarinMessageBoxSkin2
{
    /// <summary>
    /// Message box skin manager for this assembly; its methods pass this as a
    /// GalroRio.IExceptionHandle, so its base class chain must implement that interface for the
    /// code to compile.
    /// </summary>
    public class CMessageBoxSkinManager : XAMessageBox1.AMessageBoxSkinManager
    {
        #region Реализация методов базового класса
        /// <summary>
        /// Runs only the standard entry and exit calls; iSettings reaches the exception service
        /// through vloCallParams and is not otherwise read here.
        /// </summary>
        public override void SettingsApply(Object iSettings)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            // Name and value pairs of the arguments, handed to the closing AfterBodyProcess call
            // together with any captured exception.
            object[,] vloCallParams = new object[,] { { "iSettings", iSettings } };
            Type vloObject_Type = typeof(CMessageBoxSkinManager);
            // Signature text that identifies this method to the exception service; nothing ties it
            // to the real declaration, so it has to be edited by hand when the signature changes.
            string vloMethod_Name = "SettingsApply(System.Object)";
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                // Entry call; it hands back vloChildException, which the closing call below
                // receives again.
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                // The exception is kept rather than rethrown, so control still reaches the closing
                // call with it.
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);
        }

        /// <summary>
        /// Builds a new UCMessageBoxSkin on each call. Unlike the plain methods, a body failure
        /// becomes a CException through MethodExceptionCreate, and the finally block tries to
        /// dispose the partly built result before AfterFinalizerProcess receives the recorded,
        /// cleanup and finalizer exceptions.
        /// </summary>
        public override XAMessageBox1.AMessageBoxSkin MesageBoxSkinGet()
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = null;
            Type vloObject_Type = typeof(CMessageBoxSkinManager);
            string vloMethod_Name = "MesageBoxSkinGet()";
            // Stays null if the constructor throws, since the assignment then never happens.
            XAMessageBox1.AMessageBoxSkin vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                // Создать скин формы
                vloResult = new UCMessageBoxSkin();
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
                        // Cleanup runs only when the body recorded a failure; on success the new
                        // skin goes to the caller untouched.
                        if (vloAddException != null)
                        {
                            // Выгрузить объект управляемыми средствами
                            GalroRio.CExceptionService.ObjectDispose(vloResult, true);
                        }
                    }

                    // Перехватить исключение, если оно возникло
                    catch (Exception excException)
                    {
                        // A failure while disposing is added to the composite list opened above
                        // instead of being thrown, so the finally block still reaches
                        // AfterFinalizerProcess with both errors.
                        GalroRio.CExceptionService.CompositeExceptionElementAdd(vloChildException, excException);
                    }
                }

                // Перехватить исключение, если оно возникло
                catch (Exception excException)
                {
                    // Reached only if opening or filling the composite list throws; that exception
                    // goes to AfterFinalizerProcess as vloException.
                    vloException = excException;
                }

                // Обработать исключение на пересылку и на рестарт ядра, если есть
                GalroRio.CExceptionService.AfterFinalizerProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloAddException, vloChildException, vloException, vloCallParams);
            }

            // Вернуть результат
            return vloResult;
        }

        /// <summary>
        /// Builds a reference, by assembly name and full type name, to one of three button skin
        /// factories, carrying a settings object filled from the arguments. IsDefault is tested
        /// first, so a button with both IsDefault and IsCancel true gets CDefaultButtonSkinManager;
        /// IsCancel alone gives CCancelButtonSkinManager, and neither flag gives
        /// CNormalButtonSkinManager.
        /// </summary>
        public override SDynamicReference ButtonSkinManagerGet(MessageBoxTypesEnum iMessageBoxType, string iCaption, bool iIsDefault, bool iIsCancel)
        {
            // Стандартная обработка исключений
            GalroRio.IExceptionHandle vloPrevErrorHandle = this;
            object[,] vloCallParams = new object[,] { { "iMessageBoxType", iMessageBoxType }, { "iCaption", iCaption }, { "iIsDefault", iIsDefault }, { "iIsCancel", iIsCancel } };
            Type vloObject_Type = typeof(CMessageBoxSkinManager);
            // Full signature with namespace-qualified parameter types; keep it matched to the
            // declaration above.
            string vloMethod_Name = "ButtonSkinManagerGet(AIPortableService2.MessageBoxTypesEnum, System.String, System.Boolean, System.Boolean)";
            SDynamicReference vloResult = null;
            Exception vloException = null;
            GalroRio.CException vloAddException = null;
            GalroRio.CException vloChildException = null;
            try
            {
                GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloObject_Type, vloMethod_Name, out vloChildException);

                //Создать настройки скина кнопки
                SButtonSkinSettings vloButtonSkinSettings = new SButtonSkinSettings();
                // Each argument is stored unchanged, so a null caption travels on as null.
                vloButtonSkinSettings.Caption = iCaption;
                vloButtonSkinSettings.IsCancel = iIsCancel;
                vloButtonSkinSettings.IsDefault = iIsDefault;
                // The type name strings below must match the namespace and class names of the
                // factories in this assembly, because the reference names them only as text.
                vloButtonSkinSettings.MessageBoxType = iMessageBoxType;

                // В зависимости от параметра
                if (iIsDefault)
                {
                    //Создать ссылку на фабрику скинов
                    vloResult = new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CDefaultButtonSkinManager", vloButtonSkinSettings);
                }

                else if (iIsCancel)
                {
                    //Создать ссылку на фабрику скинов
                    vloResult = new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CCancelButtonSkinManager", vloButtonSkinSettings);
                }

                else
                {
                    //Создать ссылку на фабрику скинов
                    vloResult = new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CNormalButtonSkinManager", vloButtonSkinSettings);
                }
            }

            // Перехватить исключение, если оно возникло
            catch (Exception excException)
            {
                // On failure vloResult keeps its null start value and only the exception is passed
                // on.
                vloException = excException;
            }

            // Стандартная финализация метода
            GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.ArgumentsCheckRequired, vloPrevErrorHandle, vloException, vloChildException, vloCallParams, out vloAddException);

            //Вернуть результат
            return vloResult;
        }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Holds no state, so every call on any instance builds fresh objects.
        /// </summary>
        public CMessageBoxSkinManager()
        {
        }
        #endregion
    }
}
