/*
 * Lays out a vertical stack of graphs with an optional single row of legend entries above it.
 * SettingsApply syncs two child lists with its input: one UCGraphItemSkin per value series and one
 * UCGraphLegendSkin per caption. Each child is created through a wrapper that subscribes to its
 * error event and appends it to this container. MinWidthGet, MinHeightGet, FixedHeightGet and
 * Resize all read those lists and the stored mblnShowLegend flag, so SettingsApply must run before
 * them. Resize places the legends side by side in a centred band, capped at the configured maximum
 * width, and stacks the graphs below them. Child errors are forwarded through
 * Handler_OnErrorOccurred, and ChildObjectsDispose releases both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using PGPortableUISettingsProvider2;
using XAGraph1;

namespace PGXamarinGraphSkin1
{
    // Состав графиков
    public class UCGraphSkin : AGraphSkin, IChildObjectsDisposeMethod
    {
        // Список элементов графиков
        private List<UCGraphItemSkin> mlstItems;

        // Список легенд
        private List<UCGraphLegendSkin> mlstLegends;

        // Отображаемость легенды
        private bool mblnShowLegend;

        // Конструктор
        public UCGraphSkin() : base()
            // Выполнение базового кода
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            // The handling kind, a null argument table, the declaring type and the signature
            // string feed BeforeBodyProcess and AfterBodyProcess.
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Constructor;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "UCGraphSkin()";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Both lists start empty, so sizing and layout calls made before the first
                // SettingsApply loop over nothing and return 0.
                mlstItems = new List<UCGraphItemSkin>();
                mlstLegends = new List<UCGraphLegendSkin>();
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept rather than rethrown so AfterBodyProcess below still runs and receives it.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // Применить настройки
        public override void SettingsApply(bool iShowLegend, List<string> iLegend, List<List<double>> iValues)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            // The three inputs are recorded as name/value pairs for AfterBodyProcess.
            object[,] lobjArguments =
            {
                {"iShowLegend", iShowLegend},
                {
                    "iLegend", iLegend
                },
                {
                    "iValues", iValues
                }
            };
            Type lclsBodyType = typeof(UCGraphSkin);
            // The signature is spelled with fully qualified generic type names.
            string lstrMethodName =
                "SettingsApply(System.Boolean, System.Collections.Generic.List<System.String>, System.Collections.Generic.List<System.Collections.Generic.List<System.Double>>)";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Графики
                SGraphColors lclsColors = CColorProvider.GraphColorsGet();

                // Запоминаем флаг отображаемости легенды
                mblnShowLegend = iShowLegend;

                // Графики
                UCGraphItemSkin ItemSkinCreate()
                {
                    // The this. qualifier is needed because this local function has the same name
                    // as the method. An unqualified call would resolve to the local function
                    // itself and recurse without end.
                    return this.ItemSkinCreate();
                }

                // Graph i gets the number i+1, a flag that is false only for index 0, true, and
                // its own series iValues[i]. For example, index 2 receives 3, true, true and
                // iValues[2].
                void ItemSkinUpdate(UCGraphItemSkin iItem, int iIndex)
                {
                    iItem.SettingsApply(iIndex + 1, iIndex != 0, true, iValues[iIndex]);
                }

                // The graph count follows iValues.Count. ListUpdate receives the list, that count
                // and the two callbacks, and the update callback indexes iValues with the index it
                // is given, so it needs indices below iValues.Count.
                CHelper.ListUpdate(mlstItems, iValues.Count, ItemSkinCreate, ItemSkinUpdate);

                // Легенда
                UCGraphLegendSkin LegendSkinCreate()
                {
                    // Qualified for the same reason as the graph wrapper above.
                    return this.LegendSkinCreate();
                }

                // Legend i takes the foreground colour of palette entry i. The palette from
                // CColorProvider must therefore have at least iLegend.Count entries, otherwise
                // this lookup is out of range.
                void LegendSkinUpdate(UCGraphLegendSkin iItem, int iIndex)
                {
                    iItem.SettingsApply(
                        lclsColors.GraphColors[iIndex].Foreground.Value,
                        iLegend[iIndex]);
                }

                // The legend count follows iLegend.Count, independent of iValues.Count, so the two
                // lists can differ in length. mblnShowLegend was stored before both updates, so it
                // already holds the new value even if an update throws.
                CHelper.ListUpdate(mlstLegends, iLegend.Count, LegendSkinCreate, LegendSkinUpdate);
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess; a failure in either ListUpdate lands here.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // Создать элемент легенды с подпиской на событие об ошибке в одном методе.
        // При наличии на объекте других методов будут получены неправильные ссылки на стек треки ошибок.
        // Для обхода проблемы мы делем обертку с одним методом.
        private UCGraphLegendSkin LegendSkinCreate()
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            // The LocalFunction kind and the extra lclsAfterException slot set this wrapper apart:
            // unlike the body-pattern methods, it collects cleanup failures from its finally
            // block.
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.LocalFunction;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "LegendSkinCreate()";
            UCGraphLegendSkin lclsResult = null;
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            CException lclsAfterException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Создаем элемент легенды с подпиской на событие об ошибке
                lclsResult = new UCGraphLegendSkin();
                // The handler is attached before ChildAppend, so the legend is already wired to
                // forward errors when it joins the container.
                lclsResult.OnErrorOccurred += Handler_OnErrorOccurred;
                ChildAppend(lclsResult);
            }
            // Обработка состояний: Обработка сгенерированных исключений
            catch (Exception ex)
            {
                // A creation failure is turned into a CException here instead of being stored raw.
                // Its presence is what tells the finally block to dispose the partly built legend.
                lclsAutoHandleException = CExceptionService.MethodExceptionCreate(lclsThis, ex);
            }
            finally
            {
                try
                {
                    // The composite gathers exceptions thrown during cleanup so they don't escape
                    // the finally block.
                    lclsAfterException = CExceptionService.CompositeExceptionOpen();

                    // Вложенный try для обработки исключений внутри finally секции
                    try
                    {
                        // Only a failed creation disposes the result. If the constructor itself
                        // threw, lclsResult is still null here, and that null is what
                        // ObjectDispose receives.
                        if (lclsAutoHandleException != null)
                        {
                            CExceptionService.ObjectDispose(lclsResult, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A dispose failure is added to the composite instead of propagating.
                        CExceptionService.CompositeExceptionElementAdd(lclsAfterException, ex);
                    }
                }
                catch (Exception lclsProcessException)
                {
                    // This outer catch covers a failure of CompositeExceptionOpen itself, which
                    // the nested try doesn't reach.
                    lclsException = lclsProcessException;
                }

                // Завершающая обработка метода
                CExceptionService.AfterFinalizerProcess(lenmErrorHandleType, lclsThis, lclsAutoHandleException,
                    lclsAfterException, lclsException, lobjArguments);
            }

            // Результат
            return lclsResult;
        }

        // Создать элемент графика с подпиской на событие об ошибке в одном методе.
        // При наличии на объекте других методов будут получены неправильные ссылки на стек треки ошибок.
        // Для обхода проблемы мы делем обертку с одним методом.
        private UCGraphItemSkin ItemSkinCreate()
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            // Same wrapper as LegendSkinCreate, applied to graph items.
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.LocalFunction;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "ItemSkinCreate()";
            UCGraphItemSkin lclsResult = null;
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            CException lclsAfterException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Создаем элемент графика с подпиской на событие об ошибке
                lclsResult = new UCGraphItemSkin();
                // As with legends, the handler is in place before the graph is appended.
                lclsResult.OnErrorOccurred += Handler_OnErrorOccurred;
                ChildAppend(lclsResult);
            }
            // Обработка состояний: Обработка сгенерированных исключений
            catch (Exception ex)
            {
                // Its presence triggers disposal of the half-built graph in finally.
                lclsAutoHandleException = CExceptionService.MethodExceptionCreate(lclsThis, ex);
            }
            finally
            {
                try
                {
                    lclsAfterException = CExceptionService.CompositeExceptionOpen();

                    // Вложенный try для обработки исключений внутри finally секции
                    try
                    {
                        if (lclsAutoHandleException != null)
                        {
                            // If the constructor threw, lclsResult is null here, as in the legend
                            // wrapper.
                            CExceptionService.ObjectDispose(lclsResult, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsAfterException, ex);
                    }
                }
                catch (Exception lclsProcessException)
                {
                    // Catches a failure of CompositeExceptionOpen, outside the nested try.
                    lclsException = lclsProcessException;
                }

                // Завершающая обработка метода
                CExceptionService.AfterFinalizerProcess(lenmErrorHandleType, lclsThis, lclsAutoHandleException,
                    lclsAfterException, lclsException, lobjArguments);
            }

            // Результат
            return lclsResult;
        }

        // Получить минимальную ширину
        public override double MinWidthGet()
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "MinWidthGet()";
            // Starts at 0, so with no graphs and the legend hidden the minimum width is 0.
            Double ldblResult = default(Double);
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Графики
                foreach (var lclsItem in mlstItems)
                {
                    // Graphs share one width in the stack, so the largest minimum among them wins.
                    ldblResult = Math.Max(ldblResult, lclsItem.MinWidthGet());
                }

                // Легенда
                if (mblnShowLegend)
                {
                    // Считаем длины элементов подряд
                    double ldblLegendWidth = 0;
                    // Legends sit side by side in one row, so their minimum widths add. Three
                    // legends of 24 need 72, and the result is then max(widest graph, 72), for
                    // example 150 if a graph needs 150.
                    foreach (var lclsLegend in mlstLegends)
                    {
                        ldblLegendWidth += lclsLegend.MinWidthGet();
                    }

                    // Итоговая ширина
                    ldblResult = Math.Max(ldblResult, ldblLegendWidth);
                }
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess; the partial maximum is what gets returned.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);

            // Результат
            return ldblResult;
        }

        // Получить фиксированную высоту
        public override double FixedHeightGet(double iWidth)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            object[,] lobjArguments = { { "iWidth", iWidth } };
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "FixedHeightGet(System.Double)";
            Double ldblResult = default(Double);
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Размеры
                SGraphSizes lstrSizes = CSizeProvider.GraphSizesGet();

                // Графики
                foreach (var lclsItem in mlstItems)
                {
                    // Graph heights add because Resize stacks graphs one under another: heights of
                    // 100 and 80 give 180, and a 34 px legend row makes 214. The legend term comes
                    // from MinHeightGet, which returns 0 when the legend is hidden.
                    ldblResult += lclsItem.FixedHeightGet();
                }

                // Легенда
                ldblResult += MinHeightGet(iWidth);
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);

            // Результат
            return ldblResult;
        }

        // Получить минимальную высоту
        public override double MinHeightGet(double iWidth)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            object[,] lobjArguments = { { "iWidth", iWidth } };
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "MinHeightGet(System.Double)";
            Double ldblResult = default(Double);
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Легенда
                if (mblnShowLegend)
                {
                    // Берем высоту самого высокого элемента
                    foreach (var lclsLegend in mlstLegends)
                    {
                        // Each legend is measured at an equal share of iWidth, and the tallest
                        // sets the row height; iWidth 600 with 3 legends measures each at 200.
                        // With an empty list the loop body never runs, so the division by Count is
                        // never evaluated and the result stays 0.
                        ldblResult = Math.Max(ldblResult, lclsLegend.FixedHeightGet(iWidth / mlstLegends.Count));
                    }
                }
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess; the tallest height found so far is returned.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);

            // Результат
            return ldblResult;
        }

        // Изменить размеры и положение
        public override void Resize(double iWidth, double iHeight)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Public;
            object[,] lobjArguments = { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "Resize(System.Double, System.Double)";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Размеры
                SGraphSizes lstrSizes = CSizeProvider.GraphSizesGet();

                // Ширина
                double ldblWidth = Math.Min(iWidth, lstrSizes.MaxWidth.GetValueOrDefault(iWidth));

                // Центровка
                double ldblCenter = Math.Floor((iWidth - ldblWidth) / 2);

                // Курсор по вертикали: сначала высота легенды, затем сдвигается после каждого графика
                double ldblTop = 0;

                // Легенда
                double ldblLegendWidth = 0;
                // The band width is iWidth capped by MaxWidth when one is set, since
                // GetValueOrDefault(iWidth) turns a missing cap into iWidth. The offset is the
                // floored half of the remaining space: iWidth 1000 with MaxWidth 600 gives width
                // 600 and offset 200, and iWidth 501 with MaxWidth 400 gives offset floor(50.5) =
                // 50. With the legend hidden, ldblTop stays 0 and the first graph starts at the
                // top.
                if (mblnShowLegend)
                {
                    // Реальная ширина. Будет больше на округленную остаточную часть
                    if (mlstLegends.Count > 0)
                    {
                        // The Count check leaves ldblLegendWidth at 0 instead of dividing by zero
                        // when there are no legends.
                        ldblLegendWidth = ldblWidth / mlstLegends.Count;
                    }

                    // Расставляем
                    for (int i = 0; i < mlstLegends.Count; i++)
                    {
                        // The height is measured at the unrounded share, while the position and
                        // size below use floored values.
                        double ldblHeight = mlstLegends[i].FixedHeightGet(ldblLegendWidth);

                        // Each x is floored from the exact multiple rather than summed from
                        // floored widths, so rounding never accumulates. For example, 600 / 7 =
                        // 85.71 puts legend 1 at 85, legend 2 at floor(171.43) = 171 and legend 6
                        // at 514, each 85 wide, ending at 599 inside the 600 band. Every legend
                        // sits at y = 0.
                        mlstLegends[i].SizeAndPositionSet(
                            ldblCenter + Math.Floor(ldblLegendWidth * i),
                            0,
                            Math.Floor(ldblLegendWidth),
                            ldblHeight);

                        // Resize gets the same size just set, so the legend lays out its swatch
                        // and caption within that frame.
                        mlstLegends[i].Resize(
                            Math.Floor(ldblLegendWidth),
                            ldblHeight);

                        // Высота легенды - самая высокая
                        ldblTop = Math.Max(ldblTop, ldblHeight);
                    }
                }

                // Графики
                foreach (var lclsItem in mlstItems)
                {
                    // FixedHeightGet takes no width, so each graph's height doesn't depend on the
                    // band width.
                    double ldblItemHeight = lclsItem.FixedHeightGet();

                    // Each graph spans the full band at the centred offset, starting at the
                    // cursor, which begins just below the tallest legend.
                    lclsItem.SizeAndPositionSet(
                        ldblCenter,
                        ldblTop,
                        ldblWidth,
                        ldblItemHeight);

                    // The graph then lays out its own content in that frame, and the cursor moves
                    // down by its height for the next graph.
                    lclsItem.Resize(
                        ldblWidth,
                        ldblItemHeight);

                    // Передвигаемся для размещения следующего графика
                    ldblTop += ldblItemHeight;
                }
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // Kept for AfterBodyProcess; children placed before the failure keep their new
                // frames.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // Обработчик события об ошибке подобъекта
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.Handler;
            // The sender is only recorded here. The forwarded call below passes this skin, not the
            // child, together with the child's exception.
            object[,] lobjArguments = { { "iSender", iSender }, { "iException", iException } };
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Передаем событие
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                // A failure while forwarding is kept for AfterBodyProcess like any other.
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }

        // После окончания использования очищаем дочерние элементы перед уничтожением объекта
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Обработка состояний
            IExceptionHandle lclsThis = this;
            // Same scaffolding with the ChildsDispose kind and no arguments.
            MethodErrorHandleTypesEnum lenmErrorHandleType = MethodErrorHandleTypesEnum.ChildsDispose;
            object[,] lobjArguments = null;
            Type lclsBodyType = typeof(UCGraphSkin);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsException = null;
            CException lclsAutoHandleException = null;
            CException lclsBeforeException = null;
            try
            {
                // Предварительная обработка
                CExceptionService.BeforeBodyProcess(lenmErrorHandleType, lclsThis, lclsBodyType, lstrMethodName,
                    out lclsBeforeException);

                // Графики
                CExceptionService.ObjectDispose(mlstItems, true);
                // Each list is passed whole to ObjectDispose and then nulled. After this,
                // MinWidthGet, FixedHeightGet, MinHeightGet and Resize would iterate a null list,
                // so no sizing or layout call may follow.
                mlstItems = null;

                // Легенда
                CExceptionService.ObjectDispose(mlstLegends, true);
                // Legends are released after the graphs, in the same way.
                mlstLegends = null;
            }
            // Отслеживание исключений
            catch (Exception lclsProcessException)
            {
                lclsException = lclsProcessException;
            }

            // Завершающая обработка метода
            CExceptionService.AfterBodyProcess(lenmErrorHandleType, lclsThis, lclsException, lclsBeforeException,
                lobjArguments, lclsAutoHandleException);
        }
    }
}
