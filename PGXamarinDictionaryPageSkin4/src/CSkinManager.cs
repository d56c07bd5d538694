/*
 * Supplies the dictionary page with its part skins, its layout offsets and references to the
 * message box and purchase page skins, keeping no state between calls. Every method runs its body
 * between CExceptionService calls: BeforeBodyProcess first, then AfterBodyProcess, or
 * AfterFinalizerProcess from a finally block in the methods that construct a skin object. Those
 * constructing methods turn a failure into metadata, dispose the partly built object and return
 * null. The methods that return a reference or a layout keep the failure as exception and return
 * whatever result holds at that point. OffsetsGet reads CSizeProvider anew on each call.
 */
using System;
using PGContentDataDecl1;
using PGDictionaryPage3;
using GarviViaCommonLogicDecl1;
using PGQuestionPage1;
using PGPortableUISettingsProvider2;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using AIPortableService2;

using PGXamarinCommonSkin1;
using PGXamarinToolbarSkin4;

using GalroRio;
namespace PGXamarinDictionaryPageSkin4
{
    /// <summary>
    /// Skin factory for the dictionary page. It creates each part's skin, gives layout offsets, and
    /// names the message box and purchase page skins by assembly and type name for later loading.
    /// </summary>
    public class CSkinManager : PGDictionaryPage3.ASkinManager
    {
        #region Открытые методы
        /// <summary>
        /// The body is empty, so the settings passed in are not used by this skin.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
            #region Подготовка
            // This assignment compiles only because this class, through its ASkinManager base, is
            // an IExceptionHandle; the instance itself is handed to every CExceptionService call
            // as the sender.
            IExceptionHandle msender = this;
            // Each row of this two-dimensional array pairs a parameter name with its value, here
            // the single iSettings argument. It is handed only to AfterBodyProcess, so the
            // argument travels there together with any error.
            object[,] argsNames = new object[,] 
                {
                    {
                        "iSettings", iSettings
                    }
                };
            // classType and the method string together name this method to BeforeBodyProcess. The
            // string is a literal, so a change to the signature has to be copied into it by hand.
            Type classType = typeof(CSkinManager); 
            string method = "SettingsApply(System.Object)";

            // In this method metadata is never assigned and stays null. composite can still be
            // filled by BeforeBodyProcess through its ref parameter.
            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                // This call is inside the try, so a throw from it is caught below and reaches
                // AfterBodyProcess the same way a body failure would.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
            #endregion


                #region Завершение
            }
            catch (Exception e)
            {
                // The exception is kept, not rethrown, so the call below always runs; whether the
                // caller ever sees the error is decided inside AfterBodyProcess.
                exception = e;
            }

            // This runs on both paths, with exception null on success and set on failure.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion
        }

        /// <summary>
        /// This factory and the others below build the result inside the try block. If building
        /// fails, the partly made object is disposed in finally and null is returned, so the caller
        /// never gets a half-built skin.
        /// </summary>
        public override ABackgroundSkin BackgroundSkinGet()
        {
            #region Подготовка
            // Same setup as SettingsApply, except that argsNames is null because this method takes
            // no parameters.
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "BackgroundSkinGet()";
            // result is later set to null, which compiles only for a reference type, so this
            // default is null. It stays null if the constructor throws.
            ABackgroundSkin result = default(ABackgroundSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                // A throw from BeforeBodyProcess also lands in the catch and sets metadata, so the
                // finally block then disposes a result that is still null.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // This is the whole body. On success the new skin leaves the method untouched.
                result = new UCBackgroundSkin();
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // The exception is stored as metadata rather than rethrown, so the finally block
                // can dispose the result before AfterFinalizerProcess reports the error.
                metadata = CExceptionService.MethodExceptionCreate(msender, e);
            }
            finally
            {
                try
                {
                    // The composite gathers errors thrown while disposing, so a disposal failure
                    // is reported together with the original error and does not replace it.
                    composite = CExceptionService.CompositeExceptionOpen();
                    
                    try
                    {
                        // Disposal runs only on failure. On success the created skin is returned
                        // to the caller, who then owns it.
                        if (metadata != null)
                        {
                            CExceptionService.ObjectDispose(result, true);
                            // Clearing result after disposing it is what makes a failed build
                            // return null instead of a disposed object.
                            result = null;
                        }
                    }
                    catch (Exception e)
                    {
                        // Adding the disposal error here keeps it from escaping the finally block,
                        // so the reporting call below is still reached.
                        CExceptionService.CompositeExceptionElementAdd(composite, e);
                    }
                }
                catch (Exception e)
                {
                    // This catches a failure to open the composite itself. It is passed on as
                    // exception, separate from the metadata of the body.
                    exception = e;
                }

                // This is called on every path, after any disposal. The return below is reached
                // only if this call returns normally.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            // Example: if the constructor throws, metadata is set, result is disposed and cleared,
            // and null comes back. With no throw, the new UCBackgroundSkin comes back.
            return result;
        }

        /// <summary>
        /// Same pattern as BackgroundSkinGet: create the skin, and on failure dispose it and return
        /// null.
        /// </summary>
        public override AAdBannerSkin AdBannerSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            // Each factory has its own literal. A wrong one would name the wrong method to
            // CExceptionService.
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
                // Only the constructed type differs from BackgroundSkinGet. The code around it
                // must stay as it is for the dispose-on-failure rule to hold.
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
                            // As in BackgroundSkinGet, this clearing turns a failed build into a
                            // null return.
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

                // metadata carries a body failure and exception carries a failure to open the
                // composite. Either may be null, and both are null on success.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }
        /// <summary>
        /// Same pattern. This page uses UCPageCaptionSkin2 for its caption.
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
                // The exam page skin in this document builds
                // PGXamarinCommonSkin1.UCPageCaptionSkin instead, so the two pages do not share a
                // caption skin type.
                result = new UCPageCaptionSkin2();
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
                            // If the constructor threw, result was still null when it was passed
                            // to ObjectDispose above, and it stays null here.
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
        /// Same pattern. It returns the toolbar skin from PGXamarinToolbarSkin4.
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
                // The spacing of the left, center and right toolbars is not set on this object.
                // OffsetsGet supplies it from the size provider.
                result = new UCToolbarSkin();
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

                // Same reporting step as in the other factories. It receives the composite opened
                // in this finally block.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Returns only a reference by assembly and full type name. Both strings must match the
        /// real assembly and type exactly, or loading fails elsewhere. Nothing is created here, so
        /// nothing needs disposing.
        /// </summary>
        public override SDynamicReference MessageBoxSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "MessageBoxSkinGet()";
            // Here result is a description, not a control. On failure it keeps its default and
            // there is nothing to dispose.
            SDynamicReference result = default(SDynamicReference);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The type named here is CMessageBoxSkinManager, unlike the CSkinManager named in
                // the purchase references. The null third argument means no settings object
                // travels with the reference.
                result = new SDynamicReference("PGXamarinMessageBoxSkin3","PGXamarinMessageBoxSkin3.CMessageBoxSkinManager", null);
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                // The failure is stored as exception rather than metadata because this method has
                // no finally block or disposal step; AfterBodyProcess receives it directly.
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }

        /// <summary>
        /// Two or more purchases get the skin from PGXamarinPurchasePageSkin3. A count of 1, 0 or a
        /// negative value gets PGXamarinPurchasePageSkin2.
        /// </summary>
        public override SDynamicReference PurchasePageSkinGet(long iPurchasesCount)
        {
            #region Подготовка
            IExceptionHandle msender = this;
            // The count is recorded with its name, so AfterBodyProcess has it along with any
            // failure.
            object[,] argsNames = new object[,] 
                {
                    {
                        "iPurchasesCount", iPurchasesCount
                    }
                };
            Type classType = typeof(CSkinManager); 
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
                // The check is strictly greater than 1, so exactly one purchase goes to the else
                // branch.
                if (iPurchasesCount > 1)
                {
                    // Example: a count of 3 passes the test and gets PGXamarinPurchasePageSkin3.
                    // Only the assembly name differs between the two branches, and the type name
                    // is CSkinManager in both.
                    result = new SDynamicReference("PGXamarinPurchasePageSkin3","PGXamarinPurchasePageSkin3.CSkinManager", null);
                }
                else
                {
                    result =  new SDynamicReference("PGXamarinPurchasePageSkin2","PGXamarinPurchasePageSkin2.CSkinManager", null);
                }
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            // Each branch assigns a new reference, so result keeps its default only when an
            // exception was caught.
            return result;
        }
        /// <summary>
        /// Builds the page layout from the second set of dictionary page sizes. The background
        /// fills the whole page both ways, and the progress bar is fixed at the bottom and is not
        /// read from the sizes.
        /// </summary>
        public override PGDictionaryPage3.SOffsets OffsetsGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "OffsetsGet()";
            // If the size provider throws, result is still default. If a later step throws, result
            // is returned partly filled, because nothing resets it before the return.
            PGDictionaryPage3.SOffsets result = default(PGDictionaryPage3.SOffsets);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // A fresh sizes value is fetched on each call, so changes in the provider show up
                // the next time the offsets are asked for.
                SDictionaryPageSkinSizes sizes = CSizeProvider.DictionaryPageSkinSizes2Get();
                // Fields are filled one by one from sizes. Any SOffsets member not assigned below
                // keeps its default.
                result = new PGDictionaryPage3.SOffsets();
                // The width and height are copied unchanged, so a value of 0 in sizes gives 0
                // here.
                result.MaxContentWidth = sizes.MaxWidth;
                result.MaxContentHeight = sizes.MaxHeight;
                // A new SControlOffsets is made here rather than taken from sizes, so the
                // background gets only the two alignment settings below, with its other members at
                // their defaults.
                result.BackgroundOffsets = new SControlOffsets();
                result.BackgroundOffsets.HorizontalAlignment = HorizontalAlignmentTypesEnum.Fill;
                result.BackgroundOffsets.VerticalAlignment = VerticalAlignmentTypesEnum.Fill;
                // The progress offsets still come from sizes, through its ProgressOffset member;
                // only the location below is fixed.
                result.ProgressOffsets = sizes.ProgressOffset;
                result.ProgressLocation = QuestionPageProgressLocationsEnum.Bottom;
                result.PageCaptionOffsets = sizes.PageCaptionOffsets;
                // The three toolbar offsets are copied separately, so the size provider can space
                // the left, center and right toolbars differently.
                result.LeftToolbarOffsets = sizes.LeftToolbarOffsets;
                result.CenterToolbarOffsets = sizes.CenterToolbarOffsets;
                result.RightToolbarOffsets = sizes.RightToolbarOffsets;
                result.AdBannerOffsets = sizes.AdBannerOffsets;
                // WordCardOffset and TestOffset are singular-named members of sizes, copied into
                // the plural-named fields of the result.
                result.WordCardOffsets = sizes.WordCardOffset;
                result.TestOffsets = sizes.TestOffset;
                #endregion

                #region Завершение
            }
            catch (Exception e)
            {
                exception = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, exception, composite, argsNames, metadata);
            #endregion

            return result;
        }
        /// <summary>
        /// Same pattern as BackgroundSkinGet: create the word card skin, and on failure dispose it
        /// and return null.
        /// </summary>
        public override AWordCardSkin WordCardSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "WordCardSkinGet()";
            AWordCardSkin result = default(AWordCardSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The word card's place on the page comes from WordCardOffsets in OffsetsGet, not
                // from this object.
                result = new UCWordCardSkin();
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
                            // Clearing the reference here keeps a disposed word card skin from
                            // reaching the caller.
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

                // The return below gives back the new skin on success and null on failure.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, metadata, composite, exception, argsNames);
            }
            #endregion

            return result;
        }
        /// <summary>
        /// Same pattern. It returns a new progress skin, or null on failure.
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
                // Its position comes from ProgressOffsets and the fixed Bottom location set in
                // OffsetsGet, not from this object.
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
                            CExceptionService.ObjectDispose(result, true);
                            // As in the other factories, a failed build ends with null here rather
                            // than a disposed object.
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
        /// Same pattern. It returns a new test skin, or null on failure.
        /// </summary>
        public override ATestSkin TestSkinGet()
        {
            #region Подготовка
            IExceptionHandle msender = this;
            object[,] argsNames = null;
            Type classType = typeof(CSkinManager); 
            string method = "TestSkinGet()";
            ATestSkin result = default(ATestSkin);

            Exception exception = null;
            CException metadata = null;
            CException composite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, msender, classType, method, ref composite);
                #endregion

                #region Устанавливаем выходные параметры
                // The test area's place on the page comes from TestOffsets in OffsetsGet.
                result = new UCTestSkin();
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
                            // If only the constructor was reached and it threw, result is still
                            // null at this point, and null is returned.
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

            // Example: a working constructor yields a new UCTestSkin that the caller then owns; a
            // throwing one yields null after reporting.
            return result;
        }
        #endregion
    }
}
