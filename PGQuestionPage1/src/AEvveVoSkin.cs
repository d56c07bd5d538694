/*
 * Declares the abstract evvevo skin that layout code sizes through IControlSizeLogic and that
 * reports the end of its show animation through an event.
 */
using AIPortableService2;

namespace PGQuestionPage1
{
    /// <summary>
    /// Base for the skin that shows the evvevo; size queries come through
    /// IControlSizeLogic, and AnimatedShow is expected to end by raising OnShowAnimationFinish.
    /// </summary>
    public abstract class AEvveVoSkin : CContainer, IControlSizeLogic
    {


        #region delegate definition

        public delegate void ShowAnimationFinishDelegate(AEvveVoSkin iSender);

        #endregion delegate definition



        #region event definitions

        public event ShowAnimationFinishDelegate OnShowAnimationFinish;

        #endregion event definitions



        #region methods

        /// <summary>
        /// Derived skins call this when the AnimatedShow animation completes; the null check skips
        /// the call when nobody has subscribed.
        /// </summary>
        protected void OnShowAnimationFinishInvoke()
        {
            if (null != this.OnShowAnimationFinish)
                OnShowAnimationFinish(this);
        }

        public abstract double MinWidthGet();

        /// <summary>
        /// Height is computed for a given width, so layout has to settle the width before asking
        /// for the height.
        /// </summary>
        public abstract double FixedHeightGet(double iWidth);

        /// <summary>
        /// What iIsLongText changes in the display is left to each derived skin.
        /// </summary>
        public abstract void AnswerTextSet(string iAnswerText, bool iIsLongText);

        public abstract void AnimatedShow();

        protected AEvveVoSkin()
            : base()
        {
        }

        public abstract bool IsFixedWidth();

        public abstract bool IsFixedHeight();

        public abstract double FixedWidthGet();

        public abstract double MinHeightGet(double iWidth);
#endregion methods
    }
}
