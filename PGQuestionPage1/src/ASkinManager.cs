/*
 * Abstract skin factory for the question page: a derived manager supplies one skin object for each
 * visual part of the page, plus the offsets used to lay those parts out.
 */
using AIPortableApplicationService1;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGQuestionPage1
{
    public abstract class ASkinManager : ABaseSkinManager
    {


        #region methods

        public abstract AAdBannerSkin AdBannerSkinGet();

        public abstract AQuestionSkin QuestionSkinGet();

        public abstract AProgressSkin ProgressSkinGet();

        public abstract AAnswerSkin AnswerSkinGet();

        /// <summary>
        /// Returns the skin whose AnimatedShow ends by raising OnShowAnimationFinish.
        /// </summary>
        public abstract AEvveVoSkin EvveVoSkinGet();

        public abstract APhoneticsSkin PhoneticsSkinGet();

        public abstract ATaskTypeSkin TaskTypeSkinGet();

        public abstract AAnswerButtonsSkin AnswerButtonsSkinGet();

        public abstract AAnswerResultSkin AnswerResultSkinGet();

        public abstract SOffsets OffsetsGet();

        protected ASkinManager()
            : base()
        {
        }

        #endregion methods
    }
}
