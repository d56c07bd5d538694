/*
 * Builds a row of five star SVG views and lays them out left to right, with a configured gap
 * between neighbours. The image and the size of the stars both follow a toggled flag, which
 * selects REVIEW_ON or REVIEW_OFF. The constructor creates the stars and appends them as children.
 * StateChange stores the flag and swaps each star's SVG resource name. FixedHeightGet, MinWidthGet
 * and Resize then read icon sizes from CSizeProvider for that flag, so after a StateChange they
 * report and lay out the new size.
 */
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGPortableUISettingsProvider2;
using XAButton1;
using XASvgView1;
using Xamarin.Forms;

namespace PGXamarinSettingsPageSkin3
{
    public class UCReviewButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Used both as the loop bound when the stars are built and as the multiplier in
        /// MinWidthGet, so the reported width matches the number of stars Resize places.
        /// </summary>
        private const uint STAR_COUNT = 5;

        /// <summary>
        /// Star views in left-to-right order; Resize positions them in this order, and
        /// ChildObjectsDispose sets the list to null.
        /// </summary>
        private List<UCSvgView> mlstStars;
        /// <summary>
        /// Holds the flag from the last StateChange and starts false, so until then every size
        /// query and Resize use the REVIEW_OFF icon size.
        /// </summary>
        private bool mblnIsToggled;

        public UCReviewButtonSkin()
        {
            CExceptionService.CodeExecute(this, () =>
            {
                mblnIsToggled = false;

                if (mlstStars == null)
                {
                    mlstStars = new List<UCSvgView>();
                    
                    for (int i = 0; i < STAR_COUNT; ++i)
                    {
                        var lclsStar = new UCSvgView();
                        // Errors raised by a star go through Handler_OnErrorOccurred to this
                        // skin's own error reporting.
                        lclsStar.OnErrorOccurred += Handler_OnErrorOccurred;
                        
                        // Each star begins with fresh default settings; its SVG resource name is
                        // only assigned later, in StateChange.
                        var lclsSettings = new SSvgViewSettings();
                        lclsStar.SettingsApply(lclsSettings);

                        // Appended as a child of the skin and also kept in the list, so that
                        // Resize and StateChange can reach every star.
                        ChildAppend(lclsStar);
                        mlstStars.Add(lclsStar);
                    }
                }
            });
        }
        
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CExceptionService.CodeExecute(this, () =>
                                                {
                                                    CExceptionService.ObjectDispose(mlstStars);
                                                    mlstStars = null;
                                                });
        }
        
        /// <summary>
        /// Accepts settings but applies nothing; the stars' look is driven only by StateChange.
        /// </summary>
        public override void SettingsApply(object iSkinSettings)
        {
            CExceptionService.CodeExecute(this, () =>
            {

            });
        }
        
        public override double FixedHeightGet()
        {
            var ldblRetVal = CExceptionService.CodeReturn(this, () =>
            {
                var lclsSkinSizes = CSizeProvider.SettingsPageSkinSizes2Get();
                double ldblRetVal = 0.0;
                if (mblnIsToggled)
                {
                    ldblRetVal = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_ON].Height;
                }
                else
                {
                    ldblRetVal = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_OFF].Height;
                }
                return ldblRetVal;
            });
            
            return ldblRetVal;
        }
        
        public override double MinWidthGet()
        {
            var ldblRetVal = CExceptionService.CodeReturn(this, () =>
            {
                var lclsSkinSizes = CSizeProvider.SettingsPageSkinSizes2Get();
                double ldblWidth = 0.0;
                if (mblnIsToggled)
                {
                    ldblWidth = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_ON].Width;
                }
                else
                {
                    ldblWidth = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_OFF].Width;
                }
                // Star widths plus the gaps between them, one gap fewer than stars: with width 20
                // and interval 4 this gives 20 * 5 + 4 * 4 = 116.
                double ldblRetVal = ldblWidth * STAR_COUNT +
                        lclsSkinSizes.ReviewStarsInterval * (STAR_COUNT - 1);
                
                return ldblRetVal;
            });
            
            return ldblRetVal;
        }
        
        /// <summary>
        /// Always yields null, because this skin exposes no settings object.
        /// </summary>
        public override object SettingsGet()
        {
            var lobjRetVal = CExceptionService.CodeReturn(this, () =>
            {
                object lobjRetVal = null;
                
                return lobjRetVal;
            });
            
            return lobjRetVal;
        }
        
        public override void Resize(double iWidth, double iHeight)
        {
            CExceptionService.CodeExecute(this, () =>
            {
                var lclsSkinSizes = CSizeProvider.SettingsPageSkinSizes2Get();
                double ldblWidth = 0.0;
                if (mblnIsToggled)
                {
                    ldblWidth = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_ON].Width;
                }
                else
                {
                    ldblWidth = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_OFF].Width;
                }
                
                double ldblHeight = 0.0;
                if (mblnIsToggled)
                {
                    ldblHeight = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_ON].Height;
                }
                else
                {
                    ldblHeight = lclsSkinSizes.IconSizes[IconTypesEnum.REVIEW_OFF].Height;
                }
                
                // Each star starts where the previous one ended plus the interval. With width 20
                // and interval 4 the lefts are 0, 24, 48, 72 and 96, so the last star ends at 116,
                // the same as MinWidthGet.
                double ldblLeft = 0.0;
                
                foreach (var lclsStar in mlstStars)
                {
                    var lsrcSizeAndPosition = new SRect(ldblLeft, 0.0, ldblWidth, ldblHeight);

                    lclsStar.SizeAndPositionSet(lsrcSizeAndPosition);

                    ldblLeft += ldblWidth + lclsSkinSizes.ReviewStarsInterval;
                }
            });
        }
        
        public override void StateChange(ButtonStatesEnum iState, 
                                         bool iIsToggled)
        {
            CExceptionService.CodeExecute(this, () =>
            {
                // Stored before the stars are updated, so later FixedHeightGet, MinWidthGet and
                // Resize calls use the icon size that matches the new image.
                mblnIsToggled = iIsToggled;
                
                foreach (var lclsItem in mlstStars)
                {
                    // The star's current settings are read back and only Name is replaced, so the
                    // other values already applied to the star are passed back unchanged.
                    var lclsSettings = lclsItem.SettingsGet();
                    
                    SSvgSettings lclsSvgSetings = null;
                    if (mblnIsToggled)
                    {
                        lclsSvgSetings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.REVIEW_ON);
                    }
                    else
                    {
                        lclsSvgSetings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.REVIEW_OFF);
                    }
                    
                    lclsSettings.Name = lclsSvgSetings.ResourceName;
                    
                    lclsItem.SettingsApply(lclsSettings);
                }
            });
        }

        private void Handler_OnErrorOccurred(IExceptionHandle iSender,
                                             CException iException)
        {
            // Passes a star's error on as this skin's own error through
            // OnErrorOccurredNotIsolationHandle.
            CExceptionService.CodeExecute(this, () =>
            {
                 CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            });
        }
    }
}
