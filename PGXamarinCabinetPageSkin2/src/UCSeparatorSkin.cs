/*
 * Provides a layout skin for a thin horizontal separator. The constructor paints its background
 * from the shared cabinet-page colour theme. The size queries report a height fixed at the theme's
 * separator height and a width left free. Every member wraps its work in the same
 * try/catch/finally pattern. Any exception goes to CExceptionService.BeforeFinallyProcess instead
 * of reaching the caller, and AfterFinallyProcess runs on every exit.
 */
using System;
using GalroRio;
using SolneDex;
using XALabel1;
using PGCabinetPage1;
using PGPortableUISettingsProvider2;
using AIPortableService2;
using Xamarin.Forms;

namespace PGXamarinCabinetPageSkin2
{
    /// <summary>
    /// Thin horizontal separator whose colour and height come from the shared theme. It stretches
    /// to the width it is given.
    /// </summary>
    public class UCSeparatorSkin : ASeparatorSkin
    {
        #region ================================== Конструктор ==================================
        /// <summary>
        /// If the colour lookup throws, the exception is reported and Background keeps the value it
        /// had before, so the separator is still created.
        /// </summary>
        public UCSeparatorSkin()
        {
            try
            {
                SCabinetPageColors lclsTextBlockColors = CColorProvider.CabinetPageColors2Get();
                // The colour is read once, at construction. A theme change after that does not
                // recolour separators that already exist.
                Background = lclsTextBlockColors.SeparatorColorSettings.Background.Value;
            }
            catch (Exception exc)
            {
                // The method name comes from reflection at run time, so for this constructor the
                // report names it ".ctor".
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                // This runs on success and failure alike, because the finally block always
                // executes after the try or catch.
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
        }
        #endregion

        #region ================================== Члены ==================================
        /// <summary>
        /// iWidth plays no part in the result; it is only handed to the error report so a failure
        /// records the width that was asked for.
        /// </summary>
        public override double FixedHeightGet(double iWidth)
        {
            // Starting at 0 means a failed size lookup gives a zero height rather than an
            // exception.
            double lconResult = 0;

            try
            {
                // The height is the theme's SeparatorHeight, whatever the width passed in.
                lconResult = CSizeProvider.CabinetPageSkinSizes2Get().SeparatorHeight;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iWidth);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        public override double FixedWidthGet()
        {
            double lconResult = 0;

            try
            {
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            // The width is not fixed, so this always returns 0.
            return lconResult;
        }

        /// <summary>
        /// This answers true to say the height is fixed, and FixedHeightGet supplies that height's
        /// value.
        /// </summary>
        public override bool IsFixedHeight()
        {
            bool lconResult = false;

            try
            {
                lconResult = true;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// This answers false to leave the width to the container, which matches FixedWidthGet and
        /// MinWidthGet both returning 0.
        /// </summary>
        public override bool IsFixedWidth()
        {
            bool lconResult = false;

            try
            {
                lconResult = false;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        /// <summary>
        /// Unlike the colour, the height is read from the theme on every call, so a changed
        /// SeparatorHeight takes effect at the next size query.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            double lconResult = 0;

            try
            {
                // The minimum height equals the fixed height, so the separator keeps the same
                // thickness when space is short.
                lconResult = CSizeProvider.CabinetPageSkinSizes2Get().SeparatorHeight;
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType,iWidth);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            return lconResult;
        }

        public override double MinWidthGet()
        {
            double lconResult = 0;

            try
            {
            }
            catch (Exception exc)
            {
                CExceptionService.BeforeFinallyProcess(this, exc,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }
            finally
            {
                CExceptionService.AfterFinallyProcess(this,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ThisType);
            }

            // The minimum width is 0, so the separator can be shrunk to any width.
            return lconResult;
        }


        #endregion

        #region ================================== Внутренние ==================================
        /// <summary>
        /// This is the type handle passed to every error report so the reports identify this class;
        /// being static readonly, it is computed once for all instances.
        /// </summary>
        private static readonly Type ThisType = typeof(UCSeparatorSkin);



        #endregion

    }
}
