using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGQuestionPage1
{
///<summary>
/// Представляет класс облика элемента, предназначенного для отображения верного ответа.
///</summary>
    public abstract class AEvveVoSkin : AUIElement
    {
        ///<summary>
        /// Устанавливает текст верного ответа.
        ///</summary>
        ///<param name="iAnswerText">Текст верного ответа.</param>
        ///<param name="iHasLongTasks">True - контент содержит длинные задания, false - не содержит.</param>
        public abstract void AnswerTextSet(string iAnswerText, bool iHasLongTasks);

        ///<summary>
        /// Отображает элемент с анимацией.
        ///</summary>
        public abstract void AnimatedShow();
    }
}
