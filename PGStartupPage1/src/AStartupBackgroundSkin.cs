/*
 * Abstract startup background skin: derived skins call OnButtonClickInvoke with the accept flag,
 * which raises OnButtonClick for subscribers, and they also implement PrivacyPolicyShow.
 */
using GalroRio;
using AIThreadingManager1;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGStartupPage1
{
    public abstract class AStartupBackgroundSkin: ABackgroundSkin
    {
        #region Class Events Declaration

        public delegate void OnButtonClickDelegate(AStartupBackgroundSkin iSender, bool iAccept);
        public event OnButtonClickDelegate OnButtonClick;

        #endregion

        #region Class Events Handlers

        protected void OnButtonClickInvoke(bool iAccept)
        {
            CExceptionService.CodeWithExceptionHandlingExecute(() =>
            {
                // With no subscribers the event is null, so this check turns a click into a no-op.
                if (OnButtonClick != null) OnButtonClick(this, iAccept);
            });
        }

        #endregion

        public abstract void PrivacyPolicyShow();
    }
}
