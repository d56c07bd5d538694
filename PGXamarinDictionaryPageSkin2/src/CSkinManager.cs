/*
 * Supplies the dictionary page with its skin parts. Each parts method builds one new UC skin
 * object inside a shared exception frame. The message box and purchase page methods return
 * SDynamicReference values that name an assembly and a full type name. OffsetsGet copies layout
 * values from CSizeProvider's question page sizes. Every public method runs BeforeBodyProcess with
 * its signature text, then its body, then either AfterFinalizerProcess, in the methods that
 * construct skin objects and have a disposal step in finally, or AfterBodyProcess, in the methods
 * that construct none. The class has no fields, so no state carries between calls and each call
 * builds its result anew.
 */
using System;
using GarviViaCommonLogicDecl1;
using PGDictionaryPage1;
using PGQuestionPage1;
using PGPortableUISettingsProvider2;
using GarviViaCommonLogic1;
using AIPortableService2;

using PGXamarinCommonSkin1;
using PGXamarinToolbarSkin3;
using PGXamarinQuestionPageSkin2;
using PGXamarinQuestionPageSkin3;

using GalroRio;
namespace PGXamarinDictionaryPageSkin2
{
    /// <summary>
    /// Skin factory for the word quiz (dictionary page 1): the answer help is this folder's, the
    /// quiz parts are the question page skins, the frame is the v2 skin set's. It also names the
    /// message box and purchase page skins by assembly and type name for later loading.
    /// </summary>
    public class CSkinManager : PGDictionaryPage1.ASkinManager
    {
        #region Открытые методы
        /// <summary>
        /// The skin takes no settings.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
            #region Подготовка
            // msender is the sender handed to every CExceptionService call in this method, so the
            // same object is reported before the body and after it.
            IExceptionHandle msender = this;
            // The argument name/value pairs go only to AfterBodyProcess; nothing else in this
            // class reads iSettings, so a settings object of any type, or null, passes through
            // with no effect on the skin.
            object[,] argsNames = new object[,] 
                {
                    {
                        "iSettings", iSettings
                    }
                };
            Type classType = typeof(CSkinManager); 
            // The signature text uses full parameter type names and is passed as plain text, so it
            // has to be edited by hand whenever the method's parameters change; the compiler will
            // not flag a mismatch.
            string method = "SettingsApply(System.Object)";

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            // The try holds only the BeforeBodyProcess call, so anything it throws is caught into
            // exception and handed on instead of leaving the method here.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
            #endregion


                #region Завершение
            }
            catch (Exception e)
            {
                // The exception is recorded, not rethrown; whether the caller ever sees it rests
                // on AfterBodyProcess.
                exception = e;
            }

            // This sits after the try/catch, so it is reached both on success and after a caught
            // exception; metadata is still null because this method constructs nothing that could
            // need disposing.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion
        }

        /// <summary>
        /// Creates the skin, and on failure disposes it and returns null, so the caller never gets a half-built skin.
        /// </summary>
        public override ABackgroundSkin BackgroundSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            // argsNames is null because the method has no parameters, unlike the name/value array
            // built in SettingsApply.
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "BackgroundSkinGet()";
            // The result is null until the skin constructor returns, and the failure path sets it
            // back to null.
            ABackgroundSkin result = default(ABackgroundSkin);

            // This variable holds only an exception from the finally block's own bookkeeping; the
            // body's exception is kept apart in metadata.
            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                // The call is inside the try, so if it throws, the catch runs and the finally
                // still runs, with result still null.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Each call makes a new instance. The type name is unqualified and resolved
                // through the using directives, so adding a same-named type to another imported
                // namespace would make this line ambiguous.
                result = new UCBackgroundSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // The body's exception becomes metadata, and whether metadata is null is the only
                // thing the finally checks to pick the cleanup path.
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                // This try keeps an exception from the cleanup inside the finally. An exception
                // escaping a finally would replace the body's outcome and skip
                // AfterFinalizerProcess.
                try
                {
                    // composite is reassigned here from CompositeExceptionOpen, and that object
                    // gathers any exceptions raised during disposal.
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        // On success metadata is null, so the new skin is returned without being
                        // touched.
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            // result is cleared after disposal, so a failed call returns null
                            // instead of a disposed object.
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        // A disposal error is added to composite rather than thrown, so it cannot
                        // hide the body's exception held in metadata.
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    // This is reached only if opening the composite or adding an element to it
                    // throws.
                    exception = e;
                }

                // AfterFinalizerProcess receives three things separately: the body's exception,
                // the collected disposal errors and the bookkeeping error, with argsNames null
                // because the method has no parameters.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            // This line runs only if AfterFinalizerProcess returns. It returns the new skin on
            // success and null after a failure.
            return result;
        }

        /// <summary>
        /// Same pattern. This skin set uses UCPageCaptionSkin for its caption.
        /// </summary>
        public override APageCaptionSkin PageCaptionSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "PageCaptionSkinGet()";
            APageCaptionSkin result = default(APageCaptionSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The caption skin is unqualified like the background skin, so which namespace
                // supplies it depends on the using directives.
                result = new UCPageCaptionSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            // The cleanup matches BackgroundSkinGet: dispose and then null, only
                            // when the catch recorded a failure.
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // The method string passed here is the same text given to BeforeBodyProcess, so
                // both calls report under one name.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the toolbar of this skin set (ToolbarSkin3).
        /// </summary>
        public override AToolbarSkin ToolbarSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "ToolbarSkinGet()";
            AToolbarSkin result = default(AToolbarSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The toolbar type is unqualified, and the only toolbar skin namespace among the
                // imports is PGXamarinToolbarSkin3.
                result = new UCToolbarSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // A constructor failure is turned into metadata, which makes the finally take the
                // dispose-and-null path.
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // Every creating method in this class ends with this call, using the same argument
                // order: sender, body exception, composite, bookkeeping error, argument names.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the question tile of the question page skins.
        /// </summary>
        public override AQuestionSkin QuestionSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "QuestionSkinGet()";
            AQuestionSkin result = default(AQuestionSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The type is qualified with PGXamarinQuestionPageSkin3 because both question page
                // skin namespaces are imported; the qualifier fixes which set's question tile is
                // used.
                result = new PGXamarinQuestionPageSkin3.UCQuestionSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // If QuestionSkinGet fails, the null result reaches the caller only when this call
                // returns normally.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the progress line of the question page skins of this set.
        /// </summary>
        public override AProgressSkin ProgressSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "ProgressSkinGet()";
            AProgressSkin result = default(AProgressSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Unlike the question, answer, phonetics and answer buttons skins, the progress
                // skin is taken from PGXamarinQuestionPageSkin2, and changing the qualifier
                // switches it to the other set.
                result = new PGXamarinQuestionPageSkin2.UCProgressSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            // This runs only when the catch set metadata, so a successfully
                            // created progress skin is never disposed here.
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the common ad banner.
        /// </summary>
        public override AAdBannerSkin AdBannerSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "AdBannerSkinGet()";
            AAdBannerSkin result = default(AAdBannerSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // A new banner skin is made on each call and none is cached, so each call hands
                // out a separate object.
                result = new UCAdBannerSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // This is the same finalizer call as in the other creating methods, with argsNames
                // null.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the answer tile, made for the dictionary page.
        /// </summary>
        public override AAnswerSkin AnswerSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "AnswerSkinGet()";
            AAnswerSkin result = default(AAnswerSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The single bool argument is passed as false; what it selects is defined in
                // UCAnswerSkin, not in this class.
                result = new PGXamarinQuestionPageSkin3.UCAnswerSkin(false);
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            // Setting result to null after disposal keeps a failed AnswerSkinGet
                            // from returning a disposed tile.
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the answer help button of this folder.
        /// </summary>
        public override AAnswerHelpSkin AnswerHelpSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "AnswerHelpSkinGet()";
            AAnswerHelpSkin result = default(AAnswerHelpSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The answer help skin is unqualified; the summary places it in this folder's own
                // namespace, which is also this class's namespace.
                result = new UCAnswerHelpSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        // As in the other methods, a disposal exception is collected into
                        // composite, leaving metadata as the body's error.
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the phonetics line of the question page skins.
        /// </summary>
        public override APhoneticsSkin PhoneticsSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "PhoneticsSkinGet()";
            APhoneticsSkin result = default(APhoneticsSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The type is qualified with PGXamarinQuestionPageSkin3, so the phonetics line
                // comes from the same set as the question and answer tiles.
                result = new PGXamarinQuestionPageSkin3.UCPhoneticsSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // The finalizer is reached on every path through the try, whether the constructor
                // succeeded or failed.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the answer buttons of the question page skins.
        /// </summary>
        public override AAnswerButtonsSkin AnswerButtonsSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "AnswerButtonsSkinGet()";
            AAnswerButtonsSkin result = default(AAnswerButtonsSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The answer buttons also come from PGXamarinQuestionPageSkin3; only the progress
                // and answer result skins come from PGXamarinQuestionPageSkin2.
                result = new PGXamarinQuestionPageSkin3.UCAnswerButtonsSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the answer result panel of the question page skins of this set.
        /// </summary>
        public override AAnswerResultSkin AnswerResultSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "AnswerResultSkinGet()";
            AAnswerResultSkin result = default(AAnswerResultSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Like the progress skin, the answer result panel comes from
                // PGXamarinQuestionPageSkin2, while the tiles and buttons come from
                // PGXamarinQuestionPageSkin3.
                result = new PGXamarinQuestionPageSkin2.UCAnswerResultSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }

                // The result passed back after this call is either the new panel or null.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// The message boxes of this skin set. Nothing is created here, so nothing needs disposing.
        /// </summary>
        public override SDynamicReference MessageBoxSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "MessageBoxSkinGet()";
            // result keeps its default if BeforeBodyProcess throws, and that default is what gets
            // returned, provided AfterBodyProcess returns.
            SDynamicReference result = default(SDynamicReference);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The first two strings name the assembly and the full type name of the message
                // box skin manager. They are plain text, so renaming that type means changing them
                // too, and the compiler will not catch a mismatch. The third argument is null.
                result = new SDynamicReference("PGXamarinMessageBoxSkin2","PGXamarinMessageBoxSkin2.CMessageBoxSkinManager", null);
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // No object is constructed, so a caught exception is only recorded; with nothing
                // to dispose, there is no finally block.
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// Two or more purchases get the skin from PGXamarinPurchasePageSkin3, one the skin from PGXamarinPurchasePageSkin2.
        /// </summary>
        public override SDynamicReference PurchasePageSkinGet(long iPurchasesCount)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            // The purchase count is recorded so that AfterBodyProcess receives it along with any
            // exception from the body.
            object[,] argsNames = new object[,] 
                {
                    {
                        "iPurchasesCount", iPurchasesCount
                    }
                };
            Type classType = typeof(CSkinManager); 
            // The signature text shows the parameter as System.Int64, which matches the long
            // parameter.
            string method = "PurchasePageSkinGet(System.Int64)";
            SDynamicReference result = default(SDynamicReference);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Two or more purchases get the page with option buttons, one the single-product page.
                if (iPurchasesCount > 1)
                {
                    // The comparison is strict, so 2 is the smallest count that takes this branch;
                    // for example, 3 purchases get PGXamarinPurchasePageSkin3.
                    result = new SDynamicReference("PGXamarinPurchasePageSkin3","PGXamarinPurchasePageSkin3.CSkinManager", null);
                }
                else
                {
                    // Any count of one or less reaches this branch, including 0 and negative
                    // values; for example, 1 or 0 both get PGXamarinPurchasePageSkin2.
                    result =  new SDynamicReference("PGXamarinPurchasePageSkin2","PGXamarinPurchasePageSkin2.CSkinManager", null);
                }
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // As in MessageBoxSkinGet, a failure leaves result at its default value.
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// The offsets of every part come from the question page sizes; the progress bar sits at the bottom.
        /// </summary>
        public override PGDictionaryPage1.SOffsets OffsetsGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "OffsetsGet()";
            // The default is returned if the sizes call throws before result is assigned.
            PGDictionaryPage1.SOffsets result = default(PGDictionaryPage1.SOffsets);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The quiz is laid out like the question page, from the same sizes as its skins.
                SQuestionPageSkinSizes sizes = CSizeProvider.QuestionPageSkinSizesGet();
                // A fresh SOffsets is filled field by field; any field not assigned below keeps
                // its default.
                result = new PGDictionaryPage1.SOffsets();
                // The content limits are taken straight from the MaxWidth and MaxHeight of the
                // same sizes record.
                result.MaxContentWidth = sizes.MaxWidth;
                result.MaxContentHeight = sizes.MaxHeight;
                result.BackgroundOffsets = sizes.BackgroundOffsets;
                result.PageCaptionOffsets = sizes.PageCaptionOffsets;
                result.LeftToolbarOffsets = sizes.LeftToolbarOffsets;
                result.AdBannerOffsets = sizes.AdBannerOffsets;
                // Only the Top of the answer help button margin is used. GetValueOrDefault turns a
                // missing Top into the type's default value instead of throwing.
                result.AnswerHelpTopOffset = sizes.AnswerHelpButtonMargin.Top.GetValueOrDefault();
                result.QuestionOffsets = sizes.QuestionOffsets;
                result.AnswerOffsets = sizes.AnswerOffsets;
                result.PhoneticsOffsets = sizes.PhoneticsOffsets;
                result.AnswerButtonsOffsets = sizes.AnswerButtonsOffsets;
                result.AnswerResultOffsets = sizes.AnswerResultOffsets;
                result.ProgressOffsets = sizes.ProgressOffsets;
                // This is the one value not read from sizes, so moving the progress bar means
                // changing this constant.
                result.ProgressLocation = QuestionPageProgressLocationsEnum.Bottom;
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // If a step throws, the fields assigned before it stay set and the rest keep their
                // defaults, and that value is returned if AfterBodyProcess returns.
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            // On success, every offset shown above holds the matching value from sizes and the
            // progress location is Bottom.
            return result;
        }
        #endregion
    }
}
