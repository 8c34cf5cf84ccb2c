/*
 * Renders each demo page through DemoTestContext, acts on it with clicks, input and change events,
 * and checks the resulting classes, attributes and markup. Every event re-renders the component,
 * so elements are looked up again after each action. Local helpers such as Button, Sort and Box
 * exist so that stale references are never reused.
 */
using AngleSharp.Dom;
using PeltaTra.UI.Blazor.Demo.Pages;

namespace PeltaTra.UI.Blazor.Tests;

/// <summary>
/// The Button, Toolbar, TextBox, SpinTextBox and CheckBox demo pages, used as a visitor would, and
/// the rules of the library components they rest on.
/// </summary>
public class ButtonsAndInputsTests : DemoTestContext
{
    /// <summary>
    /// Single throws unless exactly one element has this trimmed text, so a test fails loudly when
    /// a label is missing or repeated.
    /// </summary>
    private static IElement ByText(IEnumerable<IElement> elements, string text)
        => elements.Single(e => e.TextContent.Trim() == text);

    [Fact]
    public void ButtonPage_ShowsEachKind_AndAutoCheckFlipsOnEveryClick()
    {
        var cut = Render<ButtonPage>();
        IElement Button(string text) => ByText(cut.FindAll("button.Button"), text);

        // An exact class string, so a plain button must carry no style classes beyond its base
        // names.
        Assert.Equal("ButtonBase Button", Button("Button").ClassName);
        Assert.Contains("Primary", Button("Primary").ClassList);
        Assert.Contains("IsChecked", Button("Checked").ClassList);
        Assert.True(Button("Disabled").HasAttribute("disabled"));
        // Exactly two of the sample buttons are rounded.
        Assert.Equal(2, cut.FindAll("button.Button.Rounded").Count);

        // Auto check flips on each click: the first click adds IsChecked and the second removes
        // it.
        Button("Auto check").Click();
        Assert.Contains("IsChecked", Button("Auto check").ClassList);
        Button("Auto check").Click();
        Assert.DoesNotContain("IsChecked", Button("Auto check").ClassList);
    }

    [Fact]
    public void DisabledButton_IgnoresClicks()
    {
        var clicks = 0;
        var cut = Render<Button>(p => p
            .Add(b => b.Disabled, true)
            .Add(b => b.AutoCheck, true)
            .Add(b => b.OnClick, () => clicks++));

        // With Disabled set, the click must neither check the button nor reach OnClick, even
        // though AutoCheck is on.
        cut.Find("button").Click();

        Assert.True(cut.Find("button").HasAttribute("disabled"));
        Assert.DoesNotContain("IsChecked", cut.Find("button").ClassList);
        Assert.Equal(0, clicks);
    }

    [Fact]
    public void ToolbarPage_SortOpensAndClosesItsMenu_AndHoverEffectChangesTheSampleButtons()
    {
        var cut = Render<ToolbarPage>();
        // Only direct children are counted, so buttons inside popups or drop panels are left out.
        var tools = cut.FindAll(".Toolbar > button.ToolButton");
        Assert.Equal(4, tools.Count);
        Assert.Contains("ButtonStyleOutlined", tools[1].ClassList);
        Assert.Contains("ButtonStyleFilled", tools[2].ClassList);
        Assert.Single(cut.FindAll(".Toolbar > .ToolDivider"));

        IElement Sort() => ByText(cut.FindAll(".Toolbar > button.ToolButton"), "Sort");
        // The first click opens the Sort popup with its Sorting title, and the second click
        // removes the popup from the markup entirely.
        Sort().Click();
        Assert.Equal("Sorting", cut.Find(".Toolbar .PopupMenu .Title").TextContent);
        Sort().Click();
        Assert.Empty(cut.FindAll(".PopupMenu"));

        Assert.Equal(2, cut.FindAll("button.ToolButton.InteractionEffectDesaturate").Count);
        // Picking Darken in the drop-down changes the hover effect of both sample buttons
        // together. The item is chosen on mouse down, not on click.
        cut.Find("button.DropDownButton").Click();
        ByText(cut.FindAll(".DropPanel .Item"), "Darken").MouseDown();
        Assert.Equal(2, cut.FindAll("button.ToolButton.InteractionEffectDarken").Count);
        Assert.Empty(cut.FindAll("button.ToolButton.InteractionEffectDesaturate"));
    }

    [Fact]
    public void TextBoxPage_TypingShowsTheValue_AndDialogOkFillsTheButtonTextBox()
    {
        var cut = Render<TextBoxPage>();

        // Input raises oninput, so the echoed value updates without a change event.
        cut.Find("input.TextBox").Input("Hello");
        Assert.Contains("Value is: Hello", cut.Markup);

        cut.Find(".ButtonTextBox button.InputButton").Click();
        Assert.Contains("open", cut.Find("div.DialogBehind").ClassList);
        cut.Find(".DialogBehind input.TextBox").Input("Picked");
        // Ok copies the dialog's text into the button text box and closes the dialog.
        ByText(cut.FindAll(".DialogBehind footer button"), "Ok").Click();

        Assert.Contains("closed", cut.Find("div.DialogBehind").ClassList);
        Assert.Equal("Picked", cut.Find(".ButtonTextBox input").GetAttribute("value"));
    }

    [Fact]
    public void TextBoxPage_DialogCancel_LeavesTheTypedValue()
    {
        var cut = Render<TextBoxPage>();

        // Cancel must keep the value typed before the dialog opened, not the text typed inside it.
        cut.Find(".ButtonTextBox input").Input("Mine");
        cut.Find(".ButtonTextBox button.InputButton").Click();
        cut.Find(".DialogBehind input.TextBox").Input("Other");
        ByText(cut.FindAll(".DialogBehind footer button"), "Cancel").Click();

        Assert.Contains("closed", cut.Find("div.DialogBehind").ClassList);
        Assert.Equal("Mine", cut.Find(".ButtonTextBox input").GetAttribute("value"));
    }

    [Fact]
    public void ButtonTextBox_ReportsTypedTextThroughValueChanged()
    {
        string reported = null;
        var cut = Render<ButtonTextBox>(p => p.Add(b => b.ValueChanged, (string v) => reported = v));

        // Typing in the inner InplaceInput is reported straight through ValueChanged.
        cut.Find(".InplaceInput").Input("typed");

        Assert.Equal("typed", reported);
    }

    [Fact]
    public void SpinTextBoxPage_ButtonsStepTheValue_InEachLayout()
    {
        var cut = Render<SpinTextBoxPage>();
        IElement Box(int index) => cut.FindAll("div.SpinTextBox")[index];
        string Value(int index) => Box(index).QuerySelector(".InplaceInput")!.GetAttribute("value");

        Assert.Equal("pts.", Box(0).QuerySelector(".Suffix")!.TextContent);
        // In the first box, 10 plus 1 gives 11, and minus 1 brings it back to 10.
        ByText(Box(0).QuerySelectorAll("button.InputButton"), "+").Click();
        Assert.Equal("11", Value(0));
        ByText(Box(0).QuerySelectorAll("button.InputButton"), "-").Click();
        Assert.Equal("10", Value(0));

        Assert.Contains("SpinButtonsOrientationVertical", Box(1).ClassList);
        Assert.Contains("SpinButtonsOrientationStart", Box(2).ClassList);
        // In the Start layout, the decrease button comes before the input.
        Assert.Equal(new[] { "BUTTON", "INPUT" }, Box(2).Children.Take(2).Select(e => e.TagName));
        Assert.Equal("-", Box(2).Children[0].TextContent);

        // The fourth box starts empty, which counts as 0, so thumbs up gives 1 and thumbs down
        // gives 0 again.
        Assert.Equal("", Value(3) ?? "");
        ByText(Box(3).QuerySelectorAll("button.InputButton"), "👍🏼").Click();
        Assert.Equal("1", Value(3));
        ByText(Box(3).QuerySelectorAll("button.InputButton"), "👎🏼").Click();
        Assert.Equal("0", Value(3));
    }

    [Fact]
    public void SpinTextBox_KeepsATypedNumber_AndIgnoresTextThatIsNoNumber()
    {
        double? reported = null;
        var cut = Render<SpinTextBox>(p => p
            .Add(s => s.Value, 10)
            .Add(s => s.ValueChanged, (double? v) => reported = v));

        // A typed number is parsed, reported and shown.
        cut.Find(".InplaceInput").Input("42");
        Assert.Equal(42, reported);
        Assert.Equal("42", cut.Find(".InplaceInput").GetAttribute("value"));

        // Text that isn't a number changes nothing: the report stays 42, and the next + step
        // starts from 42, giving 43.
        cut.Find(".InplaceInput").Input("abc");
        Assert.Equal(42, reported);
        ByText(cut.FindAll("button.InputButton"), "+").Click();
        Assert.Equal(43, reported);
    }

    [Fact]
    public void CheckBoxPage_CheckBoxFlips_RadioShowsTheChoice_ToggleShowsItsMessage()
    {
        var cut = Render<CheckBoxPage>();

        // Change(false) unchecks the box, so the checked attribute must disappear.
        cut.Find("input.CheckBox").Change(false);
        Assert.False(cut.Find("input.CheckBox").HasAttribute("checked"));

        // Choosing the second radio shows it as selected and unchecks the first.
        cut.FindAll("input[type=radio]")[1].Change("Second");
        Assert.Contains("Selected is: Second", cut.Markup);
        Assert.True(cut.FindAll("input[type=radio]")[1].HasAttribute("checked"));
        Assert.False(cut.FindAll("input[type=radio]")[0].HasAttribute("checked"));

        // The toggle message appears after one click and disappears after the next.
        cut.Find("button.ToggleSwitch").Click();
        Assert.Contains("Toggle is checked!", cut.Markup);
        cut.Find("button.ToggleSwitch").Click();
        Assert.DoesNotContain("Toggle is checked!", cut.Markup);
    }
}
