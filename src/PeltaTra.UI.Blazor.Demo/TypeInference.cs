// The helpers the Razor compiler writes for the grid pages, so that their columns and layouts take
// the grid's item type T; the synthetic argument only carries that type and is not passed on.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PeltaTra.UI.Blazor;

namespace __Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridDetailsPage
{
    /// <summary>
    /// Per-page helpers that each open one grid column or layout component of item type T, set its
    /// parameters with the caller's sequence numbers, and close it. Each page gets its own
    /// namespace, so equal helper names don't clash.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens DetailsGridLayout&lt;T&gt; with a nullable DetailsCol and a DetailsVisibility. No
        /// argument mentions T, so C# can't infer it and callers must name T explicitly.
        /// </summary>
        public static void CreateDetailsGridLayout_0<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, int? __arg0, int __seq1, DetailsVisibility __arg1)
        {
            // Every helper closes the component it opens before returning, so each call adds
            // exactly one complete component to the caller's tree.
            __builder.OpenComponent<DetailsGridLayout<T>>(seq);
            __builder.AddComponentParameter(__seq0, "DetailsCol", __arg0);
            __builder.AddComponentParameter(__seq1, "DetailsVisibility", __arg1);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Parameters go in the order HeaderText, DataField, Size. All three are strings, so
        /// swapping two arguments still compiles but silently sets the wrong parameter.
        /// </summary>
        public static void CreateTextColumn_1<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2)
        {
            __builder.OpenComponent<TextColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "DataField", __arg1);
            __builder.AddComponentParameter(__seq2, "Size", __arg2);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same component as CreateTextColumn_1, but Size comes before DataField and CanGroupBy is
        /// added. Because the string order differs from _1, calls can't be moved between the two
        /// without reordering arguments.
        /// </summary>
        public static void CreateTextColumn_2<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, bool __arg3)
        {
            __builder.OpenComponent<TextColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "Size", __arg1);
            __builder.AddComponentParameter(__seq2, "DataField", __arg2);
            __builder.AddComponentParameter(__seq3, "CanGroupBy", __arg3);
            __builder.CloseComponent();
        }

        /// <summary>
        /// T can be inferred from the CellTemplate RenderFragment&lt;T&gt;. CanEdit is set before
        /// DataField here, following the argument order.
        /// </summary>
        public static void CreateSpinColumn_3<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, RenderFragment<T> __arg4)
        {
            __builder.OpenComponent<SpinColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "Size", __arg1);
            __builder.AddComponentParameter(__seq2, "CanEdit", __arg2);
            __builder.AddComponentParameter(__seq3, "DataField", __arg3);
            __builder.AddComponentParameter(__seq4, "CellTemplate", __arg4);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Spin column with only HeaderText, DataField and Size, in that order. Only strings are
        /// passed, so T must be named explicitly.
        /// </summary>
        public static void CreateSpinColumn_4<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2)
        {
            __builder.OpenComponent<SpinColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "DataField", __arg1);
            __builder.AddComponentParameter(__seq2, "Size", __arg2);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Sets only Visible and CellTemplate, so the header text and data field keep the column's
        /// defaults. T is inferred from the template.
        /// </summary>
        public static void CreateTextColumn_5<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, bool __arg0, int __seq1, RenderFragment<T> __arg1)
        {
            __builder.OpenComponent<TextColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "Visible", __arg0);
            __builder.AddComponentParameter(__seq1, "CellTemplate", __arg1);
            __builder.CloseComponent();
        }
    }
}

namespace __Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridLayoutPage
{
    /// <summary>
    /// Helpers for the layout page, whose editable columns take a GetEditValue delegate per item.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens DetailsGridLayout&lt;T&gt; with no parameters, so every setting keeps its default.
        /// The caller must name T.
        /// </summary>
        public static void CreateDetailsGridLayout_0<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0)
        {
            __builder.OpenComponent<DetailsGridLayout<T>>(seq);
            __builder.CloseComponent();
        }

        /// <summary>
        /// StackSize is passed on as a string, not as a number.
        /// </summary>
        public static void CreateStacksGridLayout_1<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0)
        {
            __builder.OpenComponent<StacksGridLayout<T>>(seq);
            __builder.AddComponentParameter(__seq0, "StackSize", __arg0);
            __builder.CloseComponent();
        }

        /// <summary>
        /// GetEditValue is a Func&lt;T, string&gt;, so T is inferred from it. The parameter order
        /// is HeaderText, DataField, CanEdit, Size, GetEditValue.
        /// </summary>
        public static void CreateTextColumn_2<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, Func<T, string> __arg4)
        {
            __builder.OpenComponent<TextColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "DataField", __arg1);
            __builder.AddComponentParameter(__seq2, "CanEdit", __arg2);
            __builder.AddComponentParameter(__seq3, "Size", __arg3);
            __builder.AddComponentParameter(__seq4, "GetEditValue", __arg4);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Forwards unchanged to CreateTextColumn_2 and lets T be inferred from the delegate. The
        /// two signatures are identical, so any change to one must be made to the other.
        /// </summary>
        public static void CreateTextColumn_3<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, Func<T, string> __arg4)
            => CreateTextColumn_2(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);

        /// <summary>
        /// Spin counterpart of the editable text column. It adds AutoSize, and its delegate returns
        /// double?, which matches SpinColumn's value type.
        /// </summary>
        public static void CreateSpinColumn_4<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, Func<T, double?> __arg5)
        {
            __builder.OpenComponent<SpinColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "DataField", __arg1);
            __builder.AddComponentParameter(__seq2, "CanEdit", __arg2);
            __builder.AddComponentParameter(__seq3, "Size", __arg3);
            __builder.AddComponentParameter(__seq4, "AutoSize", __arg4);
            __builder.AddComponentParameter(__seq5, "GetEditValue", __arg5);
            __builder.CloseComponent();
        }
    }
}

namespace __Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage
{
    /// <summary>
    /// Helpers for the speed page, whose columns carry only a header and a data field.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens DetailsGridLayout&lt;T&gt; with every setting left at its default.
        /// </summary>
        public static void CreateDetailsGridLayout_0<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0)
        {
            __builder.OpenComponent<DetailsGridLayout<T>>(seq);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Only strings are passed, so T can't be inferred. Every caller, including the forwarders
        /// below, names T explicitly.
        /// </summary>
        public static void CreateTextColumn_1<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
        {
            __builder.OpenComponent<TextColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "DataField", __arg1);
            __builder.CloseComponent();
        }

        /// <summary>
        /// CreateTextColumn_2 to _5 all forward to _1 with the same arguments, so one body serves
        /// every text column on the page.
        /// </summary>
        public static void CreateTextColumn_2<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
            => CreateTextColumn_1<T>(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1);

        public static void CreateTextColumn_3<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
            => CreateTextColumn_1<T>(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1);

        public static void CreateTextColumn_4<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
            => CreateTextColumn_1<T>(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1);

        public static void CreateTextColumn_5<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1)
            => CreateTextColumn_1<T>(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1);
    }
}

namespace __Blazor.PeltaTra.UI.Blazor.Demo.Pages.PageControlPage
{
    internal static class TypeInference
    {
        /// <summary>
        /// Text column with HeaderText, Size and a CellTemplate. T is inferred from the
        /// RenderFragment&lt;T&gt;.
        /// </summary>
        public static void CreateTextColumn_0<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, RenderFragment<T> __arg2)
        {
            __builder.OpenComponent<TextColumn<T>>(seq);
            __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
            __builder.AddComponentParameter(__seq1, "Size", __arg1);
            __builder.AddComponentParameter(__seq2, "CellTemplate", __arg2);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Forwards to CreateTextColumn_0, again inferring T from the template argument.
        /// </summary>
        public static void CreateTextColumn_1<T>(RenderTreeBuilder __builder, int seq, object __syntheticArg0, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, RenderFragment<T> __arg2)
            => CreateTextColumn_0(__builder, seq, __syntheticArg0, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2);
    }
}
