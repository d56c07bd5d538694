/*
 * Builds a toolbar control from SToolBarSettings. SettingsApply creates the skin manager through
 * CActivator from the assembly and class names, gets the skin from it, then creates or reuses one
 * UCButton per tool and hands the buttons to the skin. Two dictionaries map buttons to positions
 * and positions back to buttons, and tap handling, content access and enabling all look buttons up
 * through them. SettingsApply has to run before Resize, FixedHeightGet, MinWidthGet and the button
 * accessors, because they read the skin or the position map. Each method in this file passes
 * caught exceptions to CExceptionService.MethodExceptionCreate instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using XAButton1;

namespace XAToolBar1
{
    /// <summary>
    /// Панель инструментов.
    /// </summary>
    public partial class UCToolBar : CContainer, IChildObjectsDisposeMethod
    {
        private SToolBarSettings mclsSettings;

        /// <summary>
        /// Created on the first SettingsApply and kept across later calls, which only reapply
        /// settings to it.
        /// </summary>
        private AToolBarSkinManager mclsSkinManager;

        /// <summary>
        /// Taken from the manager on the first SettingsApply and added as a child; it is created
        /// together with mdicButtons, so a non-null skin means the button map exists.
        /// </summary>
        private AToolBarSkin mclsSkin;

        /// <summary>
        /// Применить настройки.
        /// </summary>
        /// <param name="iSettings">Настройки панели.</param>
        public void SettingsApply(SToolBarSettings iSettings)
        {
            // Declared outside the try so that the finally block can dispose the button that was
            // being configured when an exception occurred.
            UCButton clsButton = null;
            // Non-null only when the catch block ran; the finally block uses it to decide whether
            // cleanup is needed.
            CException clsError = null;

            try
            {
                mclsSettings = iSettings;
                // The position map is rebuilt on every call, while mdicButtons keeps buttons from
                // earlier calls for reuse.
                mdicButtonPositions = new Dictionary<Int64, UCButton>();

                #region Скин

                // Both names are required; otherwise the thrown error is caught below, and by that
                // point the position map has already been emptied.
                if (iSettings.SkinManager.AssemblyName == null
                    || iSettings.SkinManager.ClassName == null)
                {
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
                }

                // The manager is created only once, so on later calls other AssemblyName or
                // ClassName values in the settings do not create a new manager.
                if (mclsSkinManager == null)
                {
                    mclsSkinManager = CActivator.ObjectCreate<AToolBarSkinManager>(
                        iSettings.SkinManager.AssemblyName,
                        iSettings.SkinManager.ClassName);

                   
                    // Errors from the manager are forwarded into this toolbar's error handling.
                    mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                }

                mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);

                if (mclsSkin == null)
                {
                    mdicButtons = new Dictionary<UCButton, Int64>();
                    mclsSkin = mclsSkinManager.ToolBarSkinGet();
                    ChildAppend(mclsSkin);
                }
                else
                {
                    mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);
                }

                #endregion
                #region Кнопки с инструментами

                // Sorts the caller's own list in place by Position, so tools are matched to
                // buttons in ascending position order; for example, positions 3, 1, 2 are
                // processed as 1, 2, 3.
                iSettings.Tools.Sort(delegate(SToolSettings iSettings1, SToolSettings iSettings2)
                                         {
                                             return iSettings1.Position.CompareTo(iSettings2.Position);
                                         });

                // Snapshot of the existing buttons. Each tool takes the next button from this
                // queue before any new button is created, so buttons are reused in the
                // dictionary's enumeration order.
                var clsButtons = new Queue<UCButton>(mdicButtons.Keys);

                for (Int32 i = 0; i < iSettings.Tools.Count; i++)
                {
                    SToolSettings clsToolSettings = iSettings.Tools[i];

                    if (clsButtons.Count > 0)
                    {
                        clsButton = clsButtons.Dequeue();
                        // A reused button keeps its earlier event subscriptions and only receives
                        // the new position.
                        mdicButtons[clsButton] = clsToolSettings.Position;
                    }
                    else
                    {
                        clsButton = new UCButton();
                        // A new button is subscribed once for errors and taps, and tap lookups
                        // later depend on its entry in mdicButtons.
                        clsButton.OnErrorOccurred += Handler_OnErrorOccurred;
                        clsButton.OnButtonTap += clsButton_OnButtonTap;
                        mdicButtons.Add(clsButton, clsToolSettings.Position);
                    }

                    // Add throws on a duplicate Position, for example two tools at position 2. The
                    // catch then records the error, and the finally removes the second button from
                    // mdicButtons and disposes it.
                    mdicButtonPositions.Add(clsToolSettings.Position, clsButton);

                    SButtonSettings clsButtonsSettings = new SButtonSettings();
                    // The toolbar skin manager chooses each button's skin manager from the tool's
                    // position.
                    clsButtonsSettings.SkinManager = mclsSkinManager.ButtonSkinManagerGet(clsToolSettings.Position);
                    // Every tool is configured as a plain command button with no toggling or
                    // auto-repeat; only IsEnabled comes from the tool settings.
                    clsButtonsSettings.ButtonType = ButtonTypesEnum.CommandButton;
                    clsButtonsSettings.IsEnabled = clsToolSettings.IsEnabled;
                    clsButtonsSettings.IsManualToggling = false;
                    clsButtonsSettings.IsRepeatableButton = false;
                    clsButtonsSettings.IsToggleButton = false;
                    clsButtonsSettings.IsToggled = false;

                    clsButton.SettingsApply(clsButtonsSettings);
                }

                // Disposes buttons left over from a previous call that had more tools; for
                // example, 5 old buttons and 3 tools leave 2 to remove and dispose.
                while (clsButtons.Count > 0)
                {
                    clsButton = clsButtons.Dequeue();
                    mdicButtons.Remove(clsButton);
                    CExceptionService.ObjectDispose(clsButton, false);
                }

                // The skin receives the full set of current buttons only after the map is
                // complete.
                mclsSkin.SettingsApply(mdicButtons.Keys);

                #endregion
            }
            catch (Exception clsException)
            {
                #region Log Error

                // The error is recorded rather than rethrown, so callers see no exception; the
                // non-null clsError then triggers cleanup in the finally block.
                clsError = CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
            finally
            {
                #region Процедура. Освобождение неуправляемых ресурсов

                try
                {
                    using (CExceptionService.CompositeExceptionOpen())
                    {
                        #region Код. Выполняемый без блокировок

                        #region Освобождение кнопки если возникла исключительная ситуация

                        // Only the button that was in progress when the failure happened is
                        // cleaned up. It is removed from both maps, using its stored position as
                        // the key into mdicButtonPositions, and then disposed.
                        if (clsError != null
                            && clsButton != null)
                        {
                            if (mdicButtons != null
                                && mdicButtons.ContainsKey(clsButton))
                            {
                                if (mdicButtonPositions != null
                                    && mdicButtonPositions.ContainsValue(clsButton))
                                {
                                    mdicButtonPositions.Remove(mdicButtons[clsButton]);
                                }
                                mdicButtons.Remove(clsButton);
                            }
                            CExceptionService.ObjectDispose(clsButton);
                        }

                        #endregion

                        #endregion
                    }
                }
                catch (Exception clsErrorDispose)
                {
                    #region Log

                    // Errors raised during cleanup are added to the composite exception opened
                    // above instead of escaping the finally block.
                    CExceptionService.CompositeExceptionElementAdd(clsErrorDispose);

                    #endregion
                }

                #endregion
            }
        }

        /// <summary>
        /// Внутренний обработчик нажатия на
        /// кнопку инструмента.
        /// </summary>
        /// <param name="iSender">Ссылка на инициатор события.</param>
        private void clsButton_OnButtonTap(UCButton iSender)
        {
            try
            {
                // Looks up the tapped button's position and raises OnToolClick with it; a button
                // missing from the map produces a recorded KeyNotFoundException.
                OnToolClickInvoke(mdicButtons[iSender]);
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        /// <summary>
        /// Событие нажатия на инструмент.
        /// </summary>
        public event OnToolClickDelegate OnToolClick;

        /// <summary>
        /// Изменение размера и положения панели.
        /// </summary>
        /// <param name="iWidth">Новая ширина.</param>
        /// <param name="iHeight">Новая высота.</param>
        public override void Resize(Double iWidth, Double iHeight)
        {
            try
            {
                // The skin is placed at the origin to fill the toolbar's whole area, and only then
                // lays itself out.
                mclsSkin.SizeAndPositionSet(0, 0, iWidth, iHeight);
                mclsSkin.Resize(iWidth, iHeight);
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        /// <summary>
        /// Вычислить и вернуть требуемую высоту панели инструментов.
        /// </summary>
        /// <returns>Требуемая высота.</returns>
        public Double FixedHeightGet()
        {
            // Stays 0 if the skin is absent or throws; before SettingsApply, for example, the null
            // skin causes a caught exception and 0 is returned.
            Double dblResult = 0;

            try
            {
                dblResult = mclsSkin.FixedHeightGet();
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
            return dblResult;
        }

        /// <summary>
        /// Вычислить и вернуть минимальную требуемую ширину панели инструментов.
        /// </summary>
        /// <returns>Минимально требуемая ширина.</returns>
        public Double MinWidthGet()
        {
            // Stays 0 under the same conditions as the height, for example when no skin exists
            // yet.
            Double dblResult = 0;

            try
            {
                dblResult = mclsSkin.MinWidthGet();
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
            return dblResult;
        }

        /// <summary>
        /// Обновить содержимое кнопки.
        /// </summary>
        /// <param name="iPosition">Позиция кнопки.</param>
        /// <param name="iContent">Новое содержимое кнопки.</param>
        public void ButtonContentRefresh(Int32 iPosition, Object iContent)
        {
            try
            {
                // The Int32 position widens to the Int64 key; an unknown position throws
                // KeyNotFoundException, which is only recorded.
                mdicButtonPositions[iPosition].ContentRefresh(iContent);
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        /// <summary>
        /// Получить содержимое кнопки.
        /// </summary>
        /// <param name="iPosition">Позиция кнопки.</param>
        /// <returns>Содержимое кнопки.</returns>
        public Object ButtonContentGet(Int32 iPosition)
        {
            // Stays null when the position is unknown or the lookup fails.
            Object objResult = null;
            try
            {
                objResult = mdicButtonPositions[iPosition].ContentGet();
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }

            return objResult;
        }

        /// <summary>
        /// Вызов события <see cref="OnToolClick"/>
        /// </summary>
        /// <param name="iButtonPosition">Позиция кнопки.</param>
        private void OnToolClickInvoke(Int64 iButtonPosition)
        {
            try
            {
                // Nothing runs when there are no subscribers.
                if (OnToolClick != null)
                {
                    // Handlers run through the service's composite-error wrapper instead of being
                    // called directly.
                    CExceptionService.CodeInCompositeErrorExecute
                        (
                         delegate
                             {
                                 OnToolClick(this, iButtonPosition);
                             }
                        );
                }
            }
            catch (Exception clsException)
            {
                #region Log Error
                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        /// <summary>
        /// Установить активность инструмента.
        /// </summary>
        /// <param name="iButtonPosition">Позиция в тулбаре.</param>
        /// <param name="iIsEnable">Признак активности.</param>
        public void ToolEnableSet(Int64 iButtonPosition, Boolean iIsEnable)
        {
            try
            {
                UCButton clsButton = null;
                // TryGetValue leaves clsButton null for an unknown position, which leads to the
                // error thrown and recorded below.
                mdicButtonPositions.TryGetValue(iButtonPosition, out clsButton);

                if (clsButton != null)
                {
                    clsButton.IsEnabledSet(iIsEnable);
                }
                else
                {
                    CExceptionService.SystemExceptionThrow("Кнопка по заданной позиции не найдена.");
                }
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        /// <summary>
        /// Получить признак активности инструмента.
        /// </summary>
        /// <param name="iButtonPosition">Позиция в тулбаре.</param>
        /// <returns>Признак активности кнопки.</returns>
        public Boolean ToolEnableGet(Int64 iButtonPosition)
        {
            // Stays false for an unknown position, so a missing button looks the same as a
            // disabled one.
            Boolean blnResult = false;
            try
            {
                UCButton clsButton = null;
                mdicButtonPositions.TryGetValue(iButtonPosition, out clsButton);

                if (clsButton != null)
                {
                    blnResult = clsButton.Enabled;
                }
                else
                {
                    CExceptionService.SystemExceptionThrow("Кнопка по заданной позиции не найдена.");
                }
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }

            return blnResult;
        }

        /// <summary>
        /// Обработчик ошибок.
        /// </summary>
        /// <param name="iSender">Инициатор события.</param>
        /// <param name="iException">Ошибка.</param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                // Errors from the skin manager and the buttons are passed to the service with this
                // toolbar as the handling object.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        #region IChildObjectsDisposeMethod Members

        /// <summary>
        /// Disposes the maps, the manager and the skin, and nulls each field. Afterwards Resize and
        /// the accessors fail inside their try blocks and return their defaults, and a new
        /// SettingsApply creates the manager, skin and button map again.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.ObjectDispose(mdicButtons);
                mdicButtons = null;

                CExceptionService.ObjectDispose(mdicButtonPositions);
                mdicButtonPositions = null;

                CExceptionService.ObjectDispose(mclsSkinManager);
                mclsSkinManager = null;

                CExceptionService.ObjectDispose(mclsSkin);
                mclsSkin = null;
            }
            catch (Exception clsException)
            {
                #region Log Error

                CExceptionService.MethodExceptionCreate(this, clsException);

                #endregion
            }
        }

        #endregion
    }
}
