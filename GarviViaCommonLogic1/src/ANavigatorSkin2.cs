/*
 * An abstract base for navigator skins that a concrete skin extends. It reports its settings,
 * whether width and height are fixed, the fixed and minimum sizes and the content height, with
 * each height taken for a given width, and it receives new data through DataRefresh. Subclasses
 * raise OnClick only through OnClickInvoke, which runs the handlers inside
 * CodeInCompositeErrorExecute between BeforeBodyProcess and AfterBodyProcess.
 */
using GalroRio;
using GarviViaCommonLogicDecl1;

namespace GarviViaCommonLogic1
{
    public abstract class ANavigatorSkin2 : AIPortableApplicationService1.ABaseComponent, AIPortableService2.IControlSizeLogic
    {
        #region Методы
        public abstract object SettingsGet();
        public abstract bool IsFixedWidth();
        public abstract bool IsFixedHeight();
        public abstract double FixedWidthGet();
        public abstract double FixedHeightGet(double iWidth);
        public abstract double MinWidthGet();
        public abstract double MinHeightGet(double iWidth);
        public abstract double ContentHeightGet(double iWidth);

        public abstract void DataRefresh(SNavigatorSkinData2 iData);
        #endregion Методы

        #region Обработчики событий
        public delegate void ClickDelegate(SNavigatorSkinItemData2 iItem);
        public event ClickDelegate OnClick;
        #endregion//Обработчики событий

		#region Методы
		protected void OnClickInvoke(SNavigatorSkinItemData2 iItem)
		{
            CException clsComponentException = null;

            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, this,
                new object[,] { { "iItem", iItem } },
                ref clsComponentException);

			// With no subscriber the event field is null, and invoking it would throw, so the call
			// is skipped.
			if (OnClick != null)
			{
			    CExceptionService.CodeInCompositeErrorExecute(() => OnClick(iItem));
			}

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultHandle, this, clsComponentException);
        }
		#endregion//Методы
    }
}
