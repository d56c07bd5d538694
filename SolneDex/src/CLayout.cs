/*
 * Builds a layout tree for a Xamarin.Forms visual element and applies layout bounds to it, then
 * can render that tree as indented text. LayoutUpdate wraps the root in an SUIElementLayoutInfo at
 * level 1 and hands it to InternalLayoutUpdate, which recursively collects child views, works out
 * each element's bounds, lays the children out before the parent, and adds up subtree counts and
 * height. LayoutSchemaGet takes a tree built this way, and InternalLayoutSchemaGet and TextIndent
 * turn it into one line per element, with nested elements indented deeper. Every method runs its
 * body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, passing it any exception
 * caught along with its arguments as name/value pairs.
 */
namespace SolneDex
{
    using System;
    using GalroRio;
    using AIPortableService2;
    using System.Linq;

    using Xamarin.Forms;
    
    public static class CLayout
    {
        public static SUIElementLayoutInfo LayoutUpdate(VisualElement iRoot)
        {
            // Name/value pairs of the arguments, handed to AfterBodyProcess together with any
            // exception caught from the body.
            object[,] thewBodySectionTraceInfo = { { "iRoot", iRoot } };
            IExceptionHandle thewBodySectionErrorHandle = null;
            CException thewBodySectionErrorSaved = null;
            Exception thewBodySectionCaughtException = null;
            CException thewExceptionCaught = null;

            Type thewCallerClassType = typeof(CLayout);
            string thewCallerMethodName = "LayoutUpdate(Xamarin.Forms.VisualElement)";

            SUIElementLayoutInfo lv_RetVal = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Sub, thewBodySectionErrorHandle, thewCallerClassType, thewCallerMethodName, ref thewBodySectionErrorSaved);

                {
                    // The root starts at level 1, and each child's level is its parent's level
                    // plus 1. This overload passes iIgnoreVisible as false, so hidden subtrees are
                    // skipped. It passes no size override, so the root's bounds come from its own
                    // layout bounds.
                    lv_RetVal = new SUIElementLayoutInfo(iRoot, 1);
                    InternalLayoutUpdate(lv_RetVal, true, false, null);
                }
            }
            catch (Exception thewBodySectionCaughtExceptionLocal)
            {
                // The exception is not rethrown here but passed to AfterBodyProcess. If control
                // comes back, lv_RetVal may be null or only partly filled in.
                thewBodySectionCaughtException = thewBodySectionCaughtExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Sub, thewBodySectionErrorHandle, thewBodySectionCaughtException, thewBodySectionErrorSaved, thewBodySectionTraceInfo, thewExceptionCaught);

            return lv_RetVal;
        }

        public static SUIElementLayoutInfo LayoutUpdate(VisualElement iRoot, bool iIgnoreVisible)
        {
            object[,] thewBodySectionTraceInfo = { { "iRoot", iRoot }, { "iIgnoreVisible", iIgnoreVisible } };
            IExceptionHandle thewBodySectionErrorHandle = null;
            CException thewBodySectionErrorSaved = null;
            Exception thewBodySectionCaughtException = null;
            CException thewExceptionCaught = null;

            Type thewCallerClassType = typeof(CLayout);
            string thewCallerMethodName = "LayoutUpdate(Xamarin.Forms.VisualElement, System.Boolean)";

            SUIElementLayoutInfo lv_RetVal = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Sub, thewBodySectionErrorHandle, thewCallerClassType, thewCallerMethodName, ref thewBodySectionErrorSaved);

                {
                    // Same as the one-argument overload, except that iIgnoreVisible = true lays
                    // out elements even when IsVisible is false.
                    lv_RetVal = new SUIElementLayoutInfo(iRoot, 1);
                    InternalLayoutUpdate(lv_RetVal, true, iIgnoreVisible, null);
                }
            }
            catch (Exception thewBodySectionCaughtExceptionLocal)
            {
                thewBodySectionCaughtException = thewBodySectionCaughtExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Sub, thewBodySectionErrorHandle, thewBodySectionCaughtException, thewBodySectionErrorSaved, thewBodySectionTraceInfo, thewExceptionCaught);

            return lv_RetVal;
        }

        /// <summary>
        /// Fills iElement.Children from the view's content, then lays out iElement and its subtree
        /// when it is visible. iVisible tells whether the parent is being laid out.
        /// iOverridingParentSize, when set, replaces this element's own bounds with a rectangle of
        /// that size at the origin.
        /// </summary>
        private static void InternalLayoutUpdate(SUIElementLayoutInfo iElement, bool iVisible, bool iIgnoreVisible, Size? iOverridingParentSize)
        {
            object[,] thewBodySectionTraceInfo = { { "iElement", iElement }, { "iVisible", iVisible }, { "iIgnoreVisible", iIgnoreVisible }, { "iOverridingParentSize", iOverridingParentSize } };
            IExceptionHandle thewBodySectionErrorHandle = null;
            CException thewBodySectionErrorSaved = null;
            Exception thewBodySectionCaughtException = null;
            CException thewExceptionCaught = null;

            Type thewCallerClassType = typeof(CLayout);
            string thewCallerMethodName = "InternalLayoutUpdate(AIPortableService2.SUIElementLayoutInfo, System.Boolean, System.Boolean, System.Nullable<Xamarin.Forms.Size>)";

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SubDebug, thewBodySectionErrorHandle, thewCallerClassType, thewCallerMethodName, ref thewBodySectionErrorSaved);

                {
                    VisualElement lv_Element = (VisualElement)iElement.View;
                    bool lv_OverrideChildSize = false;

                    // The type checks run in order and the first match wins. A custom control
                    // first supplies its owner, the override flag and its own child list.
                    // Otherwise the children are read from whatever container type matches.
                    if (lv_Element is IXamarinControl)
                    {
                        IXamarinControl lv_XamarinControl = (IXamarinControl)lv_Element;

                        iElement.Owner = lv_XamarinControl.Owner;
                        // When true, each direct child of this control is later laid out at (0, 0)
                        // with exactly this control's width and height.
                        lv_OverrideChildSize = lv_XamarinControl.OverrideChildSize;

                        foreach (View lv_ChildView in lv_XamarinControl.ChildrenGet())
                        {
                            iElement.Children.Add(new SUIElementLayoutInfo(lv_ChildView, iElement.LevelFromRoot + 1));
                        }
                    }
                    else if (lv_Element is Grid)
                    {
                        foreach (View lv_ChildView in ((Grid)lv_Element).Children)
                        {
                            iElement.Children.Add(new SUIElementLayoutInfo(lv_ChildView, iElement.LevelFromRoot + 1));
                        }
                    }
                    else if (lv_Element is Layout<View>)
                    {
                        foreach (View lv_ChildView in ((Layout<View>)lv_Element).Children)
                        {
                            iElement.Children.Add(new SUIElementLayoutInfo(lv_ChildView, iElement.LevelFromRoot + 1));
                        }
                    }
                    else if (lv_Element is ContentPage)
                    {
                        ContentPage lv_ContentPageElement = (ContentPage)lv_Element;

                        if (lv_ContentPageElement.Content != null)
                        {
                            iElement.Children.Add(new SUIElementLayoutInfo(lv_ContentPageElement.Content, iElement.LevelFromRoot + 1));
                        }
                    }
                    else if (lv_Element is ScrollView)
                    {
                        ScrollView lv_ScrollViewElement = (ScrollView)lv_Element;

                        if (lv_ScrollViewElement.Content != null)
                        {
                            iElement.Children.Add(new SUIElementLayoutInfo(lv_ScrollViewElement.Content, iElement.LevelFromRoot + 1));
                        }
                    }
                    else if (lv_Element is ContentView)
                    {
                        ContentView lv_ContentViewElement = (ContentView)lv_Element;

                        if (lv_ContentViewElement.Content != null)
                        {
                            iElement.Children.Add(new SUIElementLayoutInfo(lv_ContentViewElement.Content, iElement.LevelFromRoot + 1));
                        }
                    }
                    else if (!(lv_Element is View))
                    {
                        // Any element that is not a View and matched none of the container types
                        // above is reported through SystemExceptionThrow. Plain Views with no
                        // children fall through and are treated as leaves.
                        CExceptionService.SystemExceptionThrow("Указан элемент неожиданного типа.", "iElement", iElement);
                    }

                    Size? lv_OverridingChildParentSize = null;
                    // Children are collected even when this is false, but they are not recursed
                    // into. Their own Children lists stay empty, and nothing in a hidden subtree
                    // is added to this element's counts.
                    bool lv_LayoutUpdate = (iVisible && lv_Element.IsVisible) || iIgnoreVisible;

                    if (lv_LayoutUpdate)
                    {
                        Rectangle lv_LayoutBounds;

                        if (iOverridingParentSize != null)
                        {
                            // The override comes from the parent control. Position is always (0,
                            // 0) and the element's own layout bounds are ignored.
                            lv_LayoutBounds = new Rectangle(0, 0, iOverridingParentSize.Value.Width, iOverridingParentSize.Value.Height);
                        }
                        else
                        {
                            // Reads the AbsoluteLayout attached bounds of the element. An AutoSize
                            // width or height is replaced with the element's current Bounds. For
                            // example, (10, 20, AutoSize, 50) with a current width of 120 becomes
                            // (10, 20, 120, 50).
                            lv_LayoutBounds = AbsoluteLayout.GetLayoutBounds(lv_Element);

                            if (lv_LayoutBounds.Width == AbsoluteLayout.AutoSize)
                            {
                                lv_LayoutBounds.Width = lv_Element.Bounds.Width;
                            }
                            if (lv_LayoutBounds.Height == AbsoluteLayout.AutoSize)
                            {
                                lv_LayoutBounds.Height = lv_Element.Bounds.Height;
                            }
                        }

                        iElement.Layout = lv_LayoutBounds.Convert();

                        if (lv_OverrideChildSize)
                        {
                            // Only direct children get the override. The value is worked out again
                            // in each call, so grandchildren get null unless their own parent also
                            // sets OverrideChildSize.
                            lv_OverridingChildParentSize = lv_LayoutBounds.Size;
                        }

                        // The recursion passes lv_LayoutUpdate, which is always true inside this
                        // block. Each child's own IsVisible then decides whether that child is
                        // laid out.
                        foreach (SUIElementLayoutInfo lv_LayoutInfo in iElement.Children)
                        {
                            // The count gets 1 for each direct child plus that child's own subtree
                            // count. If the counters start at zero, take A with children B and C,
                            // where C has child D. D is 0 and C is 1, so A becomes 1 + 0 + 1 + 1 =
                            // 3. A's LevelFromLeaf becomes 2, through C's 1.
                            iElement.RecursiveChildrenCount++;
                            InternalLayoutUpdate(lv_LayoutInfo, lv_LayoutUpdate, iIgnoreVisible, lv_OverridingChildParentSize);

                            iElement.LevelFromLeaf = Math.Max(iElement.LevelFromLeaf, lv_LayoutInfo.LevelFromLeaf + 1);
                            iElement.RecursiveChildrenCount += lv_LayoutInfo.RecursiveChildrenCount;
                        }

                        // The parent's Layout call comes only after its whole subtree has been
                        // processed, so descendants get their Layout calls first.
                        lv_Element.Layout(lv_LayoutBounds);

                        // UCGrid gets an extra ChildrenLayoutUpdate call once its own bounds have
                        // been set.
                        if (lv_Element is UCGrid)
                        {
                            ((UCGrid)lv_Element).ChildrenLayoutUpdate();
                        }
                    }
                }
            }
            catch (Exception thewBodySectionCaughtExceptionLocal)
            {
                thewBodySectionCaughtException = thewBodySectionCaughtExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SubDebug, thewBodySectionErrorHandle, thewBodySectionCaughtException, thewBodySectionErrorSaved, thewBodySectionTraceInfo, thewExceptionCaught);
        }

        public static string LayoutSchemaGet(SUIElementLayoutInfo iRoot)
        {
            object[,] thewBodySectionTraceInfo = { { "iRoot", iRoot } };
            IExceptionHandle thewBodySectionErrorHandle = null;
            CException thewBodySectionErrorSaved = null;
            Exception thewBodySectionCaughtException = null;
            CException thewExceptionCaught = null;

            Type thewCallerClassType = typeof(CLayout);
            string thewCallerMethodName = "LayoutSchemaGet(AIPortableService2.SUIElementLayoutInfo)";

            string lv_RetVal = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Sub, thewBodySectionErrorHandle, thewCallerClassType, thewCallerMethodName, ref thewBodySectionErrorSaved);

                {
                    // The tree must already be filled by LayoutUpdate. Without that, only the root
                    // line would appear, since Children would be empty.
                    lv_RetVal = InternalLayoutSchemaGet(iRoot).ToString();
                    // Converts the platform newlines from AppendLine and TextIndent to "\r\n", so
                    // the result uses CRLF on every platform.
                    lv_RetVal = lv_RetVal.Replace(Environment.NewLine, "\r\n");
                }
            }
            catch (Exception thewBodySectionCaughtExceptionLocal)
            {
                thewBodySectionCaughtException = thewBodySectionCaughtExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Sub, thewBodySectionErrorHandle, thewBodySectionCaughtException, thewBodySectionErrorSaved, thewBodySectionTraceInfo, thewExceptionCaught);

            return lv_RetVal;
        }

        /// <summary>
        /// Each element gives one line: the view's type name, the owner's full type name in
        /// parentheses when there is one, then the Layout value. Children follow on later lines.
        /// </summary>
        private static System.Text.StringBuilder InternalLayoutSchemaGet(SUIElementLayoutInfo iElement)
        {
            object[,] thewBodySectionTraceInfo = { { "iElement", iElement } };
            IExceptionHandle thewBodySectionErrorHandle = null;
            CException thewBodySectionErrorSaved = null;
            Exception thewBodySectionCaughtException = null;
            CException thewExceptionCaught = null;

            Type thewCallerClassType = typeof(CLayout);
            string thewCallerMethodName = "InternalLayoutSchemaGet(AIPortableService2.SUIElementLayoutInfo)";

            System.Text.StringBuilder lv_RetVal = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SubDebug, thewBodySectionErrorHandle, thewCallerClassType, thewCallerMethodName, ref thewBodySectionErrorSaved);

                {
                    lv_RetVal = new System.Text.StringBuilder();

                    lv_RetVal.Append(iElement.View.GetType().Name);
                    if (iElement.Owner != null)
                    {
                        lv_RetVal.Append(" (" + iElement.Owner.GetType().FullName + ")");
                    }
                    lv_RetVal.Append(" " + iElement.Layout);

                    if (iElement.Children.Count > 0)
                    {
                        System.Text.StringBuilder lv_Children = new System.Text.StringBuilder();
                        foreach (SUIElementLayoutInfo lv_LayoutInfo in iElement.Children)
                        {
                            // Puts a newline between children only, so the joined block has no
                            // trailing newline.
                            if (lv_Children.Length > 0)
                            {
                                lv_Children.AppendLine();
                            }

                            System.Text.StringBuilder lv_Child = InternalLayoutSchemaGet(lv_LayoutInfo);
                            lv_Children.Append(lv_Child);
                        }

                        // Each level indents its whole block of children by one step. The
                        // indentation adds up, so a grandchild ends up 8 spaces in and a
                        // great-grandchild 12.
                        string lv_Text = TextIndent(lv_Children.ToString(), 1);

                        lv_RetVal.AppendLine();
                        lv_RetVal.Append(lv_Text);
                    }
                }
            }
            catch (Exception thewBodySectionCaughtExceptionLocal)
            {
                thewBodySectionCaughtException = thewBodySectionCaughtExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SubDebug, thewBodySectionErrorHandle, thewBodySectionCaughtException, thewBodySectionErrorSaved, thewBodySectionTraceInfo, thewExceptionCaught);

            return lv_RetVal;
        }

        /// <summary>
        /// Number of spaces per indentation level that TextIndent uses.
        /// </summary>
        private static int INDENTATION_SPACE_COUNT = 4;
        /// <summary>
        /// Puts INDENTATION_SPACE_COUNT × iIndentation spaces in front of every line of iText. For
        /// example, "a" + NewLine + "b" at level 1 becomes "    a" + NewLine + "    b". An empty
        /// iText gives just the indentation.
        /// </summary>
        private static string TextIndent(string iText, int iIndentation)
        {
            object[,] thewBodySectionTraceInfo = { { "iText", iText }, { "iIndentation", iIndentation } };
            IExceptionHandle thewBodySectionErrorHandle = null;
            CException thewBodySectionErrorSaved = null;
            Exception thewBodySectionCaughtException = null;
            CException thewExceptionCaught = null;

            Type thewCallerClassType = typeof(CLayout);
            string thewCallerMethodName = "TextIndent(System.String, System.Int32)";

            string lv_RetVal = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SubDebug, thewBodySectionErrorHandle, thewCallerClassType, thewCallerMethodName, ref thewBodySectionErrorSaved);

                {
                    System.Text.StringBuilder lv_IndentationBuilder = new System.Text.StringBuilder();
                    lv_IndentationBuilder.Append(' ', INDENTATION_SPACE_COUNT * iIndentation);
                    string lv_Indentation = lv_IndentationBuilder.ToString();

                    // Environment.NewLine is used as the regex pattern. This works because "\n"
                    // and "\r\n" contain no regex metacharacters. Lines split by any other newline
                    // form are not indented.
                    lv_RetVal = System.Text.RegularExpressions.Regex.Replace(iText, Environment.NewLine, Environment.NewLine + lv_Indentation);
                    // The first line has no newline in front of it, so it gets its indentation
                    // here.
                    lv_RetVal = lv_Indentation + lv_RetVal;
                }
            }
            catch (Exception thewBodySectionCaughtExceptionLocal)
            {
                thewBodySectionCaughtException = thewBodySectionCaughtExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SubDebug, thewBodySectionErrorHandle, thewBodySectionCaughtException, thewBodySectionErrorSaved, thewBodySectionTraceInfo, thewExceptionCaught);

            return lv_RetVal;
        }

    }

}
