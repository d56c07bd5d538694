/*
 * Graph control that builds its skin from settings and feeds it filtered data. SettingsApply must
 * be called first and only once: it creates the skin manager from an assembly and class name, gets
 * the skin, adds it as a child and sends both objects' errors to the exception service. Resize and
 * DataRefresh then work through that skin, and ChildObjectsDispose releases skin and manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using AIPortableService2;
using GalroRio;

namespace XAGraph2
{
    public class UCGraph : CContainer, IChildObjectsDisposeMethod
    {
        private AGraphSkinManager mclsSkinManager;
        private AGraphSkin mclsSkin;
        private SGraphSettings mclsSettings;

        public void SettingsApply(SGraphSettings iSettings)
        {
            try
            {
                // A second call throws even if the settings are the same.
                if (mclsSettings != null)
                {
                    throw CExceptionService.SystemExceptionCreate("Повторное применение настроек.");
                }
                // Settings are stored before they are checked, so a call that fails here still
                // makes any later call throw.
                mclsSettings = iSettings;

                //Если в настройках не указан менеджер скинов:
                if (iSettings.SkinManager.AssemblyName == null || iSettings.SkinManager.ClassName == null)
                {
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
                }
                //Создаём менеджер скинов:
                mclsSkinManager = CActivator.ObjectCreate<AGraphSkinManager>(iSettings.SkinManager.AssemblyName, iSettings.SkinManager.ClassName);
                mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                //Применяем его настройки:
                mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);

                //Получаем скин:
                mclsSkin = mclsSkinManager.GraphSkinGet();
                mclsSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                //Скин становится дочерним главному контейнеру контрола:
                ChildAppend(mclsSkin);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public override void Resize(Double iWidth, Double iHeight)
        {
            try
            {
                // Width is settled first because the fixed height depends on it: width 50 with
                // fixed width 80 gives 80, then height is at least FixedHeightGet(80).
                Double dblWidth = Math.Max(iWidth, FixedWidthGet());
                Double dblHeight = Math.Max(iHeight, FixedHeightGet(dblWidth));
                mclsSkin.SizeAndPositionSet(0.0, 0.0,
                dblWidth, dblHeight);
                mclsSkin.Resize(dblWidth, dblHeight);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public void DataRefresh(List<SGraphItem> iItemData)
        {
            try
            {
                // Copying keeps sorting and removal from changing the caller's list, though the
                // item objects stay shared.
                List<SGraphItem> lstItemData = new List<SGraphItem>(iItemData);
                //Сортировка.
                lstItemData.Sort((iItem1, iItem2) => iItem1.Position.CompareTo(iItem2.Position));
                //Удаление пустых отрезков, если нужно:
                if (mclsSettings.SkipZeroValues)
                {
                    lstItemData.RemoveAll(x => x.Value == 0);
                }
                //Отсекание неотображаемых элементов:
                Int32 intRemoveCount = Math.Max(0, lstItemData.Count - mclsSettings.MaxItems);
                lstItemData.RemoveRange(0, intRemoveCount);

                mclsSkin.SettingsApply(lstItemData, mclsSettings.MaxValue);
            }
            catch (Exception excError)
            {
                throw;
            }
        }


        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                // Errors from the skin and the skin manager are handed to the exception service
                // with this control as the source.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public double FixedHeightGet(double iWidth)
        {
            try
            {
               return mclsSkin.FixedHeightGet(iWidth);

            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public double FixedWidthGet()
        {
            try
            {
               return mclsSkin.FixedWidthGet();
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                // The skin is released before the manager that produced it, and each field is
                // cleared after its object is disposed.
                CExceptionService.ObjectDispose(mclsSkin, false);
                mclsSkin = null;
                CExceptionService.ObjectDispose(mclsSkinManager, true);
                mclsSkinManager = null;
            }
            catch (Exception exc)
            {
                throw;
            }
        }
    }
}
