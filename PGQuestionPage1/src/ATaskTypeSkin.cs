/*
 * Abstract skin that shows one task part, passed in through TaskElementSet, and answers layout
 * size queries through IControlSizeLogic.
 */
using AIPortableService2;

namespace PGQuestionPage1
{
    public abstract class ATaskTypeSkin : CContainer, IControlSizeLogic
    {
        #region methods

        public abstract void TaskElementSet(STaskPartInfo iTaskPart);

        public abstract bool IsFixedWidth();

        public abstract bool IsFixedHeight();

        /// <summary>
        /// Height depends on the width offered, so the width is fixed first.
        /// </summary>
        public abstract double FixedHeightGet(double iWidth);

        public abstract double FixedWidthGet();

        public abstract double MinWidthGet();

        public abstract double MinHeightGet(double iWidth);


        #endregion methods



        protected ATaskTypeSkin()
            : base(){}
    }
}
