/*
 * Supplies the question page with one skin object for each page part and with the layout offsets
 * for those parts. Every skin getter uses the same wrapper. BeforeBodyProcess opens the call, the
 * body only constructs the skin, and a caught exception becomes metadata. The finally block then
 * opens a composite, disposes and nulls the result when metadata is set, collects disposal errors
 * into the composite and hands everything to AfterFinalizerProcess. OffsetsGet differs: it has no
 * finally block, copies each offset out of one CSizeProvider sizes record, fixes the progress
 * location in code and reports through AfterBodyProcess. The class declares no fields, so the
 * getters share no state and can be called in any order.
 */
using System;
using GarviViaCommonLogicDecl1;
using PGQuestionPage1;
using PGPortableUISettingsProvider2;
using GarviViaCommonLogic1;
using AIPortableService2;

using PGXamarinCommonSkin1;
using PGXamarinQuestionPageSkin3;

using GalroRio;
namespace PGXamarinQuestionPageSkin2
{
    /// <summary>
    /// Skin factory for the question page (v2 skin set): it creates each part's skin from this
    /// folder, the common skins and, for the parts this folder lacks, QuestionPageSkin3, and gives
    /// the layout offsets.
    /// </summary>
    public class CSkinManager : PGQuestionPage1.ASkinManager
    {
        #region Открытые методы
        /// <summary>
        /// Creates the skin, and on failure disposes it and returns null, so the caller never gets a half-built skin. The ad banner is the common one.
        /// </summary>
        public override AAdBannerSkin AdBannerSkinGet()
        {
            #region Подготовка
            // The manager itself is the sender for every CExceptionService call below. This
            // assignment compiles only because this class, directly or through ASkinManager,
            // implements IExceptionHandle.
            IExceptionHandle msender = this;
            // The method takes no arguments, so the argument-name table passed to
            // AfterFinalizerProcess stays null.
            object[,] argsNames = null;
            // This is fixed to CSkinManager rather than taken from GetType(), so a subclass
            // inheriting this getter still reports under this class.
            Type classType = typeof(CSkinManager); 
            // This text names the call for BeforeBodyProcess, and each getter passes its own. If
            // the method is renamed, this string has to be changed by hand to match.
            string method = "AdBannerSkinGet()";
            // The result starts as the default, null for this reference type. If BeforeBodyProcess
            // or the constructor throws, the finally block and the return then see null rather
            // than an unassigned variable.
            AAdBannerSkin result = default(AAdBannerSkin);

            // exception holds a failure of the cleanup steps themselves, metadata the wrapped
            // failure of the body, and composite the errors gathered while cleaning up. All three
            // are passed together to AfterFinalizerProcess.
            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                // Runs before any work and receives composite by reference. The finally block
                // replaces composite with a newly opened one, so anything stored here reaches
                // AfterFinalizerProcess only if that opening call throws.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Construction is the only step besides BeforeBodyProcess that can throw here. If
                // it fails, the assignment never happens and control goes to the catch with result
                // still holding its starting value.
                result = new UCAdBannerSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // The exception is not rethrown here but wrapped with the sender into metadata.
                // Whether the caller ever sees it is decided by AfterFinalizerProcess.
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    // Opened inside finally, so it runs on success and failure alike.
                    // AfterFinalizerProcess therefore always gets a fresh composite unless this
                    // call itself throws.
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        // metadata serves as the failure test: it is non-null only when the catch
                        // above ran.
                        if (metadata != null)
                        {
                            // Disposes with the flag set to true. Any exception from this call is
                            // caught by the inner catch, not the outer one.
                            CExceptionService.ObjectDispose(result, true);
                            // Cleared after disposal so the return hands the caller null instead
                            // of a disposed object.
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        // Disposal errors are collected into the composite rather than thrown, so
                        // the finally block still goes on to AfterFinalizerProcess.
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    // Only a failure to open the composite or to add to it gets here. It is kept
                    // for AfterFinalizerProcess instead of escaping the finally block and skipping
                    // that call.
                    exception = e;
                }

                // Single reporting point for all three outcomes (success, body failure and cleanup
                // failure), called with the same argument order in each case.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            // On success this returns the built skin, and after a handled failure it returns null,
            // provided AfterFinalizerProcess returns normally.
            return result;
        }

        /// <summary>
        /// Same pattern. This folder has no question tile; the one of QuestionPageSkin3 serves.
        /// </summary>
        public override AQuestionSkin QuestionSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            // Only this text, the result type and the constructed skin differ from
            // AdBannerSkinGet; the wrapper steps are the same.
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
                // Built with no arguments, unlike the answer tile and the evvevo strip below,
                // which take a true flag.
                result = new UCQuestionSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // As in AdBannerSkinGet, the wrapped failure decides the disposal step in finally.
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

                // Receives the same state as in the other getters, with this method's name
                // recorded by BeforeBodyProcess.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the progress line of this folder.
        /// </summary>
        public override AProgressSkin ProgressSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            // Reported name for the progress getter.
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
                // Built with no arguments. OffsetsGet gives this part ProgressOffsets and sets a
                // Top ProgressLocation.
                result = new UCProgressSkin();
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
                            // The same disposal-and-clear step runs here whenever the body failed.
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
        /// Same pattern. This folder has no answer tile; the one of QuestionPageSkin3 serves, made for the question page.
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
                // true is passed unconditionally. No setting of this manager changes it, so every
                // answer tile made here gets the same flag.
                result = new UCAnswerSkin(true);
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

                // Reached on every path through the finally block, as in the other getters.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the evvevo strip of this folder, made for the question page.
        /// </summary>
        public override AEvveVoSkin EvveVoSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "EvveVoSkinGet()";
            AEvveVoSkin result = default(AEvveVoSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Takes the same fixed true argument as the answer tile. Changing it here affects
                // every page built through this manager.
                result = new UCEvveVoSkin(true);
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
                            // Only reached when metadata was set in the catch above.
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
        /// Same pattern: the phonetics line of QuestionPageSkin3.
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
                // Built with no arguments. Its place on the page is given by PhoneticsOffsets in
                // OffsetsGet.
                result = new UCPhoneticsSkin();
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

                // Same reporting call and argument order as every other skin getter.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern: the task type header of this folder.
        /// </summary>
        public override ATaskTypeSkin TaskTypeSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "TaskTypeSkinGet()";
            ATaskTypeSkin result = default(ATaskTypeSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Built with no arguments. OffsetsGet positions it through TaskTypeOffsets.
                result = new UCTaskTypeSkin();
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

                // Reporting is identical to the other getters; only the recorded method text
                // differs.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Same pattern. This folder has no word buttons; the ones of QuestionPageSkin3 serve.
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
                // Built with no arguments. OffsetsGet positions it through AnswerButtonsOffsets.
                result = new UCAnswerButtonsSkin();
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
                        // As in the other getters, a disposal error is added to the composite
                        // instead of propagating.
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
        /// Same pattern: the answer result panel of this folder.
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
                // Built with no arguments. OffsetsGet positions it through AnswerResultOffsets.
                result = new UCAnswerResultSkin();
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

                // Last of the skin getters, with the same wrapper and reporting.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// The offsets of every part come from the question page sizes this folder's skins use; the progress sits at the top under the header, as its sizes align it.
        /// </summary>
        public override PGQuestionPage1.SOffsets OffsetsGet()
        {
            #region Подготовка
            // The preparation matches the skin getters, but the handling below differs: there is
            // no finally block and no disposal.
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "OffsetsGet()";
            PGQuestionPage1.SOffsets result = default(PGQuestionPage1.SOffsets);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // Sizes are fetched on every call and not stored, so a change in what
                // CSizeProvider returns shows up on the next OffsetsGet.
                SQuestionPageSkinSizes sizes = CSizeProvider.QuestionPageSkinSizesGet();
                // Starts from a new SOffsets. Every member set below except ProgressLocation is
                // copied from sizes.
                result = new PGQuestionPage1.SOffsets();
                // MaxWidth and MaxHeight become MaxContentWidth and MaxContentHeight. These are
                // the only members whose names differ between the two records.
                result.MaxContentWidth = sizes.MaxWidth;
                result.MaxContentHeight = sizes.MaxHeight;
                // Each offset is copied under the same name. Adding a page part needs a member in
                // both records and a copy line here, or its offsets stay at the default.
                result.BackgroundOffsets = sizes.BackgroundOffsets;
                result.PageCaptionOffsets = sizes.PageCaptionOffsets;
                result.LeftToolbarOffsets = sizes.LeftToolbarOffsets;
                result.CenterToolbarOffsets = sizes.CenterToolbarOffsets;
                result.RightToolbarOffsets = sizes.RightToolbarOffsets;
                result.TaskTypeOffsets = sizes.TaskTypeOffsets;
                result.QuestionOffsets = sizes.QuestionOffsets;
                result.AnswerOffsets = sizes.AnswerOffsets;
                result.PhoneticsOffsets = sizes.PhoneticsOffsets;
                result.EvveVoOffsets = sizes.EvveVoOffsets;
                result.AnswerButtonsOffsets = sizes.AnswerButtonsOffsets;
                result.AnswerResultOffsets = sizes.AnswerResultOffsets;
                // The progress offsets come from sizes like the rest; only the progress location
                // is set in code.
                result.ProgressOffsets = sizes.ProgressOffsets;
                result.AdBannerOffsets = sizes.AdBannerOffsets;
                // Hard-coded to Top; this is the one member not read from sizes.
                result.ProgressLocation = QuestionPageProgressLocationsEnum.Top;
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // Here the raw exception goes into exception and metadata stays null. The skin
                // getters do the reverse and wrap the failure in metadata.
                exception = e;
            }

            // Called after the try block rather than in a finally, so it runs once whether or not
            // the body threw. composite is only what BeforeBodyProcess stored in it.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            // If the body threw partway, result holds the members copied before the failure, or
            // the default value if SOffsets was never created, provided AfterBodyProcess returns.
            return result;
        }
        #endregion
    }
}
