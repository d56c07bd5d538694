/*
 * Wraps one UCActivityIndicator child as an activity-indicator skin. SettingsApply builds the
 * child from a skin-manager reference, routes its errors to Handler_OnErrorOccurred and appends it
 * to this skin. Resize centres the child at the progress-ring size taken from the authentication
 * page sizes, IsActiveSet forwards the on/off state, and ChildObjectsDispose releases it. Resize
 * and IsActiveSet use mclsActivityIndicator directly, so SettingsApply has to run before them.
 * Each method runs its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess and
 * passes any caught exception to the latter.
 */
namespace PGXamarinCommonSkin1

{

    using System;

    using GalroRio;

    using XAActivityIndicator1;

    using AIPortableService2;

    using PGPortableUISettingsProvider2;

    using GarviViaCommonLogic1;



    public class UCActivityIndicatorSkin : AActivityIndicatorSkin, IChildObjectsDisposeMethod

    {

        /// <summary>

        /// Ты - уникальный графический элемент управления, показывающий состояние асинхронной операции (или попытки загрузки), в формате платформозависимого вращающегося кружочка.

        /// </summary>

        private UCActivityIndicator mclsActivityIndicator = null;



        /// <summary>
        /// Each call creates a new indicator, stores it in mclsActivityIndicator and appends it as
        /// a child; the manager reference is passed through unchanged in
        /// SActivityIndicatorSettings.
        /// </summary>
        public void SettingsApply(SDynamicReference iActivityIndicatorSkinManager)

        {

            IExceptionHandle iSender = this;

            // Parameter name/value pairs handed to AfterBodyProcess along with any caught
            // exception.
            object[,] args = new object[,] { { "iActivityIndicatorSkinManager", iActivityIndicatorSkinManager } };

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "SettingsApply(AIPortableService2.SDynamicReference)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                SActivityIndicatorSettings lclsActivityIndicatorSettings = new SActivityIndicatorSettings();

                // The indicator receives only the skin-manager reference; the rest of its settings
                // keep their defaults.
                lclsActivityIndicatorSettings.SkinManager = iActivityIndicatorSkinManager;



                // *** Ты - уникальный графический элемент управления, показывающий состояние асинхронной операции (или попытки загрузки), в формате платформозависимого вращающегося кружочка.

                mclsActivityIndicator = new UCActivityIndicator();

                // *** Обработка ошибок

                mclsActivityIndicator.OnErrorOccurred += this.Handler_OnErrorOccurred;

                // The error handler is subscribed before SettingsApply runs, so errors raised
                // while the child applies its settings already reach this skin.
                mclsActivityIndicator.SettingsApply(lclsActivityIndicatorSettings);

                // *** Добавление в иерархию

                this.ChildAppend(mclsActivityIndicator);

            }

            catch (Exception exc)

            {

                // The exception is not rethrown here; AfterBodyProcess receives it together with
                // args.
                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

        }



        /// <summary>
        /// The skin service hands the skin manager reference over as an object.
        /// </summary>
        public override void SettingsApply(Object iSettings)

        {

            // A value of another type throws InvalidCastException at this cast, before the typed
            // overload's try block, so it does not go through BeforeBodyProcess or
            // AfterBodyProcess.
            SettingsApply((SDynamicReference)iSettings);

        }



        /// <summary>
        /// The given width and height describe the cell; the indicator itself is always sized to
        /// the configured ring size, not to the cell.
        /// </summary>
        public override void Resize(Double iWidth, Double iHeight)

        {

            IExceptionHandle iSender = this;

            object[,] args = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "Resize(System.Double, System.Double)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // The ring size comes from the authentication page size set, so this skin follows
                // that page's dimensions wherever it is used.
                SAuthenticationPageSkinSizes lclsActivityIndicatorSettings = CSizeProvider.AuthenticationPageSkinSizesGet();



                SRect lclsBounds = new SRect();

                lclsBounds.Width = lclsActivityIndicatorSettings.ProgressRingSize.Width;

                lclsBounds.Height = lclsActivityIndicatorSettings.ProgressRingSize.Height;



                // *** #Ctot будет по центру той ячейки, в которой будет вращаться сам индикатор

                lclsBounds.Left = Math.Ceiling(0.5 * (iWidth - lclsBounds.Width));

                // Centring example: cell 100×60 with a 40×40 ring gives Left = ceil(30) = 30 and
                // Top = ceil(10) = 10; a 101-wide cell gives ceil(30.5) = 31. A cell smaller than
                // the ring yields negative offsets, for example 30 wide gives −5.
                lclsBounds.Top = Math.Ceiling(0.5 * (iHeight - lclsBounds.Height));



                // The child is resized to the ring size first, then positioned with the full
                // bounds including Left and Top.
                mclsActivityIndicator.Resize(lclsBounds.Width, lclsBounds.Height);

                mclsActivityIndicator.SizeAndPositionSet(lclsBounds);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

        }



        /// <summary>
        /// Receives errors raised by the indicator and forwards them as coming from this skin.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)

        {

            // The local is named lclsSender because iSender is already taken by the handler
            // parameter.
            IExceptionHandle lclsSender = this;

            object[,] args = new object[,] { { "iSender", iSender }, { "iException", iException } };

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                // Unlike the other methods, this one runs in the NotIsolatedReThrowException mode.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedReThrowException, lclsSender, className, methodName, ref disposeException);



                // Passes this skin, not the original sender, together with the child's exception.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedReThrowException, lclsSender, exception, disposeException, args, bodyException);

        }



        /// <summary>

        /// Ты - метод, отвечающий за включение отображения индикатора ProgressRing.

        /// </summary>

        /// <param name="iNewState">Ctot получает на вход логическое значение. Если передается *истина*, ProgressRing станет явно активным, если *ложь* - станет явно неактивным.</param>

        public override void IsActiveSet(Boolean iNewState)

        {

            IExceptionHandle iSender = this;

            object[,] args = new object[,] { { "iNewState", iNewState } };

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "IsActiveSet(System.Boolean)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // Throws, and the exception goes to AfterBodyProcess, if SettingsApply has not yet
                // created the indicator.
                mclsActivityIndicator.IsActiveSet(iNewState);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

        }



        public override Double MinHeightGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "MinHeightGet()";

            // Nothing in the body assigns result, so the method returns 0 whenever
            // AfterBodyProcess returns normally; MinWidthGet below behaves the same way.
            Double result = 0;

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);



            return result;

        }



        public override Double MinWidthGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "MinWidthGet()";

            Double result = 0;

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);



            return result;

        }



        /// <summary>
        /// Explicit interface implementation, so it is reachable only through
        /// IChildObjectsDisposeMethod.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCActivityIndicatorSkin);

            String methodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                // Uses the NotIsolatedDispose mode rather than NotIsolated.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedDispose, iSender, className, methodName, ref disposeException);



                CExceptionService.ObjectDispose(mclsActivityIndicator, true);

                // Clearing the field after disposal leaves later calls holding null rather than a
                // disposed indicator.
                mclsActivityIndicator = null;

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedDispose, iSender, exception, disposeException, args, bodyException);

        }

    }

}
