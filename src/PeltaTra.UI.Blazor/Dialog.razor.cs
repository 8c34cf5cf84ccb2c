/*
 * Renders a modal dialog: a backdrop div whose class follows IsOpen, and inside it an article with
 * a title bar, a close tool button, the caller's content, and a footer. The footer holds one
 * Button per flag set in Buttons, followed by FooterTemplate. Every button click, and Enter when
 * PrimaryButton is set, goes through HandleButtonClick, which reports IsOpenChanged(false) and
 * then OnButtonClick with the chosen button. References to the article and the title section are
 * captured while rendering. After the first render they are handed to the connect function of a
 * JavaScript module, which is imported once and released in DisposeAsync. Classes and inline style
 * are recomputed on every render from the current parameters.
 */
using System.Threading.Tasks;
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Implements IAsyncDisposable so the framework calls DisposeAsync when the component leaves the
/// render tree, which releases the imported JavaScript module.
/// </summary>
public class Dialog : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Copied from IsOpen at initialization and set to false by every button click. It is the value
    /// reported through IsOpenChanged. The open/closed backdrop class reads the IsOpen parameter
    /// instead.
    /// </summary>
    private bool _isOpen;
    /// <summary>
    /// Null until the first OnAfterRenderAsync finishes the import, which is why DisposeAsync
    /// checks it before disposing.
    /// </summary>
    private IJSObjectReference jsModule;

    /// <summary>
    /// Filled by reference capture while the article renders, so it refers to a live element only
    /// after a render has completed; it is therefore used in OnAfterRenderAsync and nowhere
    /// earlier.
    /// </summary>
    private ElementReference _dialogReference;
    private ElementReference _titleReference;


    /// <summary>
    /// The numeric first argument of each builder call is a sequence number the renderer uses to
    /// match frames between renders. Numbers must stay fixed and unique within one builder, so
    /// added markup needs new numbers rather than a renumbering.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // <div class="@GetCssClass()" @onkeydown="@HandleKeyDown">
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", GetCssClass());
        // Keydown events from elements inside the dialog bubble up to this backdrop div unless an
        // inner element stops propagation, as InplaceInput does for its own keys. HandleKeyDown
        // acts only on Enter.
        __builder.AddAttribute(
            2,
            "onkeydown",
            Microsoft.AspNetCore.Components.EventCallback.Factory.Create<
                Microsoft.AspNetCore.Components.Web.KeyboardEventArgs
            >(this, HandleKeyDown)
        );
        __builder.AddAttribute(3, "b-s0uk22s0hf");

        // <article class="@GetDialogCssClass()" style="@GetStyle()" @ref="_dialogReference">
        __builder.OpenElement(4, "article");
        __builder.AddAttribute(5, "class", GetDialogCssClass());
        __builder.AddAttribute(6, "style", GetStyle());
        __builder.AddAttribute(7, "b-s0uk22s0hf");
        __builder.AddElementReferenceCapture(8, (__value) => _dialogReference = __value);
        {
            // <header>
            __builder.OpenElement(9, "header");
            __builder.AddAttribute(10, "b-s0uk22s0hf");
            {
                // <section class="@GetTitleBarClass() DialogTitleBarBase @TitleBarCssClass" @ref="_titleReference">
                __builder.OpenElement(11, "section");
                // With the defaults this gives "Moving DialogTitleBarBase DialogTitleBar". With
                // Moving false it gives " DialogTitleBarBase DialogTitleBar", which still parses
                // as the same class list.
                __builder.AddAttribute(12, "class", GetTitleBarClass() + " DialogTitleBarBase " + TitleBarCssClass);
                __builder.AddAttribute(13, "b-s0uk22s0hf");
                // This reference and the article reference are the two elements passed to the
                // module's connect function after the first render.
                __builder.AddElementReferenceCapture(14, (__value) => _titleReference = __value);
                {
                    // @TitleTemplate(@Title)
                    __builder.AddContent(15, TitleTemplate(Title));
                }
                // </section>
                __builder.CloseElement();
                __builder.AddMarkupContent(16, "\r\n            ");

                // <section>
                __builder.OpenElement(17, "section");
                __builder.AddAttribute(18, "b-s0uk22s0hf");
                {
                    // <ToolButton OnClick="_ => HandleButtonClick(DialogButton.Close)" CssClass="">
                    __builder.OpenComponent<ToolButton>(19);
                    // The title bar close button always calls HandleButtonClick with Close, even
                    // when Close is not in Buttons. OnButtonClick can therefore receive Close
                    // whatever button set is shown.
                    __builder.AddAttribute(20, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.Close))));
                    __builder.AddAttribute(21, "CssClass", "");
                    __builder.AddAttribute(22, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                        {
                            // <svg width="14" height="14" viewBox="0 0 48 48" fill="none">
                            __builder2.AddMarkupContent(23,
                                "<svg width=\"14\" height=\"14\" viewBox=\"0 0 48 48\" fill=\"none\" b-s0uk22s0hf><path d=\"M8.38388 6.61612C7.89573 6.12796 7.10427 6.12796 6.61612 6.61612C6.12796 7.10427 6.12796 7.89573 6.61612 8.38388L22.2322 24L6.6164 39.6158C6.12824 40.104 6.12824 40.8954 6.6164 41.3836C7.10455 41.8718 7.89601 41.8718 8.38416 41.3836L24 25.7678L39.6153 41.3831C40.1035 41.8713 40.895 41.8713 41.3831 41.3831C41.8713 40.895 41.8713 40.1035 41.3831 39.6153L25.7678 24L41.3834 8.38437C41.8716 7.89622 41.8716 7.10476 41.3834 6.6166C40.8952 6.12845 40.1038 6.12845 39.6156 6.6166L24 22.2322L8.38388 6.61612Z\" fill=\"#212121\" b-s0uk22s0hf></path></svg>");
                        }));
                    __builder.CloseComponent();
                }
                // </section>
                __builder.CloseElement();
            }
            // </header>
            __builder.CloseElement();
            __builder.AddMarkupContent(24, "\r\n        ");

            // <div class="content">
            __builder.OpenElement(25, "div");
            __builder.AddAttribute(26, "class", "content");
            __builder.AddAttribute(27, "b-s0uk22s0hf");
            {
                // @ChildContent
                __builder.AddContent(28, ChildContent);
            }
            // </div>
            __builder.CloseElement();
            __builder.AddMarkupContent(29, "\r\n        ");

            // <footer>
            __builder.OpenElement(30, "footer");
            __builder.AddAttribute(31, "b-s0uk22s0hf");
            {
                // Buttons is a flag set, and each test renders at most one Button. The footer
                // order is fixed as Apply, Ok, Cancel, Close, Yes, No, whatever order the flags
                // were combined in. With the default Ok | Cancel, only Ok and Cancel appear,
                // followed by FooterTemplate.
                if ((Buttons & DialogButton.Apply) != 0)
                {
                    __builder.OpenComponent<Button>(32);
                    // PrimaryButton is nullable, so when it is unset this lifted comparison is
                    // false and no footer button is primary.
                    __builder.AddAttribute(33, "Primary",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            (PrimaryButton == DialogButton.Apply)));
                    __builder.AddAttribute(34, "ButtonType",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            GetButtonType(DialogButton.Apply)));
                    // Creating the callback with this dialog as receiver makes the dialog
                    // re-render once the handler's task completes.
                    __builder.AddAttribute(35, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.Apply))));
                    __builder.AddAttribute(36, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(37, "Apply"); }));
                    __builder.CloseComponent();
                }

                if ((Buttons & DialogButton.Ok) != 0)
                {
                    __builder.OpenComponent<Button>(38);
                    __builder.AddAttribute(39, "Primary",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck((
                            PrimaryButton == DialogButton.Ok)));
                    __builder.AddAttribute(40, "ButtonType",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            GetButtonType(DialogButton.Ok)));
                    __builder.AddAttribute(41, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.Ok))));
                    __builder.AddAttribute(42, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(43, "Ok"); }));
                    __builder.CloseComponent();
                }

                if ((Buttons & DialogButton.Cancel) != 0)
                {
                    __builder.OpenComponent<Button>(44);
                    __builder.AddAttribute(45, "Primary",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            (PrimaryButton == DialogButton.Cancel)));
                    __builder.AddAttribute(46, "ButtonType",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            GetButtonType(DialogButton.Cancel)));
                    __builder.AddAttribute(47, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.Cancel))));
                    __builder.AddAttribute(48, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(49, "Cancel"); }));
                    __builder.CloseComponent();
                }

                if ((Buttons & DialogButton.Close) != 0)
                {
                    __builder.OpenComponent<Button>(50);
                    __builder.AddAttribute(51, "Primary",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            (PrimaryButton == DialogButton.Close)));
                    __builder.AddAttribute(52, "ButtonType",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            GetButtonType(DialogButton.Close)));
                    __builder.AddAttribute(53, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.Close))));
                    __builder.AddAttribute(54, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(55, "Close"); }));
                    __builder.CloseComponent();
                }

                if ((Buttons & DialogButton.Yes) != 0)
                {
                    __builder.OpenComponent<Button>(56);
                    __builder.AddAttribute(57, "Primary",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            (PrimaryButton == DialogButton.Yes)));
                    __builder.AddAttribute(58, "ButtonType",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            GetButtonType(DialogButton.Yes)));
                    __builder.AddAttribute(59, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.Yes))));
                    __builder.AddAttribute(60, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(61, "Yes"); }));
                    __builder.CloseComponent();
                }

                if ((Buttons & DialogButton.No) != 0)
                {
                    __builder.OpenComponent<Button>(62);
                    __builder.AddAttribute(63, "Primary",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            (PrimaryButton == DialogButton.No)));
                    __builder.AddAttribute(64, "ButtonType",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            GetButtonType(DialogButton.No)));
                    __builder.AddAttribute(65, "OnClick",
                        Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(
                            Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                                () => HandleButtonClick(DialogButton.No))));
                    __builder.AddAttribute(66, "ChildContent",
                        (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(67, "No"); }));
                    __builder.CloseComponent();
                }

                // @FooterTemplate
                __builder.AddContent(68, FooterTemplate);
            }
            // </footer>
            __builder.CloseElement();
        }
        // </article>
        __builder.CloseElement();
        // </div>
        __builder.CloseElement();
    }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public RenderFragment FooterTemplate { get; set; }

    /// <summary>
    /// Read on every render to choose the backdrop class, and copied once into _isOpen at
    /// initialization. A click reports false through IsOpenChanged, but the backdrop shows as
    /// closed only after the parent passes IsOpen false back. Binding IsOpen together with
    /// IsOpenChanged does that.
    /// </summary>
    [Parameter]
    public bool IsOpen { get; set; }

    [Parameter]
    public EventCallback<bool> IsOpenChanged { get; set; }

    /// <summary>
    /// Used as given, as a CSS value in the inline style built by GetStyle; Width is handled the
    /// same way.
    /// </summary>
    [Parameter]
    public string Height { get; set; }

    [Parameter]
    public string Width { get; set; }

    /// <summary>
    /// An unset callback does nothing when invoked, so clicks still close the dialog without a
    /// handler.
    /// </summary>
    [Parameter]
    public EventCallback<DialogButton> OnButtonClick { get; set; }

    /// <summary>
    /// Defaults to Ok | Cancel; combine flags with | to show more footer buttons.
    /// </summary>
    [Parameter]
    public DialogButton Buttons { get; set; } = DialogButton.Ok | DialogButton.Cancel;

    [Parameter]
    public DialogButton? PrimaryButton { get; set; }

    /// <summary>
    /// Only the matching button gets type submit, so only that one submits an enclosing form. The
    /// others are plain buttons.
    /// </summary>
    [Parameter]
    public DialogButton? SubmitButton { get; set; }

    [Parameter]
    public DialogSize DialogSize { get; set; } = DialogSize.Medium;

    /// <summary>
    /// The default template shows the title text inside a span. A custom template receives Title,
    /// an empty string by default, as its context.
    /// </summary>
    [Parameter]
    public RenderFragment<string> TitleTemplate { get; set; } = context => __builder2 => {
        __builder2.OpenElement(69, "span");
        __builder2.AddAttribute(70, "b-s0uk22s0hf");
        __builder2.AddContent(71, context);
        __builder2.CloseElement();
    };

    /// <summary>
    /// Only adds or omits the Moving class on the title bar section.
    /// </summary>
    [Parameter]
    public bool Moving { get; set; } = true;

    [Parameter]
    public string Title { get; set; } = "";

    [Parameter]
    public string TitleBarCssClass { get; set; } = "DialogTitleBar";
    /// <summary>
    /// The import and the connect call run only on the first render, since the element references
    /// are set only once rendering has happened. Later renders skip the block, so the module is
    /// imported once per component instance.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            jsModule = await JSRuntime.InvokeAsync<IJSObjectReference>(
                "import",
                "./_content/PeltaTra.UI.Blazor/Components/Dialog/Dialog.razor.js"
            );

            // The article and the title section are rendered unconditionally, so the two
            // references passed here keep pointing at the same elements across later renders.
            await jsModule.InvokeAsync<object>(
                "connect",
                _dialogReference,
                _titleReference
            );
        }

        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// If the component is disposed before the first OnAfterRenderAsync has finished its import,
    /// jsModule is still null and nothing is released.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (jsModule != null)
            await jsModule.DisposeAsync();
    }

[Inject]
    private IJSRuntime JSRuntime { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // _isOpen takes IsOpen once; later changes to IsOpen from the parent do not update it.
        _isOpen = IsOpen;
    }

    /// <summary>
    /// The close state is reported before the button, so a parent bound to IsOpen sees the dialog
    /// close before handling the answer. Both callbacks are awaited, so a failing handler fails the
    /// click.
    /// </summary>
    private async Task HandleButtonClick(DialogButton dialogButton)
    {
        _isOpen = false;
        await IsOpenChanged.InvokeAsync(_isOpen);
        await OnButtonClick.InvokeAsync(dialogButton);
    }

    /// <summary>
    /// Enter with PrimaryButton set acts as a click on that button, even if it is not among
    /// Buttons. Without PrimaryButton, Enter does nothing here. Any other key, or a differently
    /// cased key name, is ignored.
    /// </summary>
    protected async Task HandleKeyDown(KeyboardEventArgs eventArgs)
    {
        if (eventArgs.Key == "Enter")
        {
            if (PrimaryButton.HasValue)
            {
                await HandleButtonClick(PrimaryButton.Value);
            }
        }
    }


    /// <summary>
    /// Example: with SubmitButton = Ok, the Ok button gets Submit and every other button gets
    /// Button. With SubmitButton null no comparison matches, so every button is Button.
    /// </summary>
    private ButtonType GetButtonType(DialogButton dialogButton)
    {
        return SubmitButton == dialogButton ? ButtonType.Submit : ButtonType.Button;
    }

    private string GetCssClass()
    {
        string cssClass = "DialogBehind";

        // IsOpen true gives "DialogBehind open"; false gives "DialogBehind closed".
        if (IsOpen)
        {
            cssClass += " open";
        }
        else
        {
            cssClass += " closed";
        }

        return cssClass;
    }

    protected string GetDialogCssClass()
    {
        // DialogSize defaults to Medium. The class it maps to through ToCssClass is appended after
        // the fixed base classes.
        return "Dialog DialogBase " + DialogSize.ToCssClass();
    }

    /// <summary>
    /// Example: Height "300px" with Width null gives "height: 300px;". With both set, height comes
    /// before width. With neither set, the style attribute is an empty string.
    /// </summary>
    private string GetStyle()
    {
        string style = "";

        if (!string.IsNullOrEmpty(Height))
        {
            style += "height: " + Height + ";";
        }

        if (!string.IsNullOrEmpty(Width))
        {
            style += "width: " + Width + ";";
        }

        return style;
    }

    private string GetTitleBarClass()
    {
        if (!Moving)
        {
            return "";
        }

        return "Moving";
    }
}
