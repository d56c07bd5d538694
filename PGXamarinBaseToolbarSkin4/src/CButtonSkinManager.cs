/*
 * Creates button skins: each ButtonSkinGet call builds a new UCButtonSkin inside the
 * ExceptionService pattern used throughout, where BeforeBodyProcess opens the call and
 * AfterFinalizerProcess closes it with every exception gathered on the way.
 */
using System;
using GalroRio;
using XAButton1;

using ExceptionService = GalroRio.CExceptionService;
using MethodErrorHandleTypesEnum = GalroRio.MethodErrorHandleTypesEnum;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Менеджер внешних элементов управления типа кнопка.
    /// </summary>
    public class CButtonSkinManager : AButtonSkinManager
    {
        /// --------------------------------------------------------------------------------
        /// <summary>
        /// Получить экземпляр вида кнопки.
        /// </summary>
        /// <returns>Вид кнопки.</returns>
        /// <created>29.05.2015</created>
        /// <changed>29.05.2015</changed>
        /// --------------------------------------------------------------------------------
        public override XAButton1.AButtonSkin ButtonSkinGet()
        {
            // There are no parameters, so there is nothing to report to AfterFinalizerProcess.
            object[,] объектыМетода = null;

            const string имяМетода = "ButtonSkinGet()";

            XAButton1.AButtonSkin результат = null;
            System.Exception исключение = null;
            CException исключениеМетода = null;
            CException составноеИсключение = null;

            try
            {
                ExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody, this, typeof(CButtonSkinManager),
                                                   имяМетода, ref составноеИсключение);

                результат = new UCButtonSkin();
            }
            catch (System.Exception внешнееИсключение)
            {
                // The failure is wrapped with MethodExceptionCreate, so the finally block knows
                // the call failed and must release the result.
                исключениеМетода = ExceptionService.MethodExceptionCreate(this, внешнееИсключение);
            }
            finally
            {
                try
                {
                    // The composite collects errors raised during cleanup instead of letting them
                    // escape the finally block.
                    составноеИсключение = ExceptionService.CompositeExceptionOpen();

                    try
                    {
                        if (исключениеМетода != null)
                        {
                            // Разрушить объект в случае ошибки, чтобы не было утечки памяти.
                            // Объект является создаваемым возвращаемым значением.
                            ExceptionService.ObjectDispose(результат, true);
                        }
                    }
                    catch (System.Exception вложенноеИсключение)
                    {
                        ExceptionService.CompositeExceptionElementAdd(составноеИсключение, вложенноеИсключение);
                    }
                }
                catch (System.Exception ошибкаОткрытияCOMплексногоИсключения)
                {
                    // If the composite itself cannot be opened, that error goes to
                    // AfterFinalizerProcess as a separate argument.
                    исключение = ошибкаОткрытияCOMплексногоИсключения;
                }

                ExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.MethodBody,
                    this, исключениеМетода, составноеИсключение, исключение, объектыМетода);
            }

            // результат is null whenever the try failed, because creating the skin is its last
            // step.
            return результат;
        }
    }
}
