using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor;

public class TagsBar : ComponentBase
{
    [Parameter]
    public List<string> Tags { get; set; } = new List<string>();
    [Parameter]
    public EventCallback<List<string>> TagsChanged { get; set; }

    [Parameter]
    public TagShape TagShape { get; set; } = TagShape.RoundRect;

    [Parameter]
    public int? SelectedTagIndex { get; set; }
    [Parameter]
    public EventCallback<int?> SelectedTagIndexChanged { get; set; }

    private int? _selectedTagIndex;
    /// <summary>
    /// SelectedTagIndex as the owner passed it last.
    /// </summary>
    private int? _ownerSelectedTagIndex;

    /// <summary>
    /// Shares the same list as the Tags parameter last passed, so RemoveAt also changes the
    /// caller's list.
    /// </summary>
    private List<string> _tags;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "TagsBar");
        builder.AddAttribute(2, "b-v7grzz7xez");

        int index = 0;
        foreach (string tag in Tags)
        {
            // Copies the loop index so that each click handler keeps its own tag's position.
            int tagIndex = index;
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "BaseTag Tag " + GetTagCssClass(tagIndex));
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleTagClick(tagIndex)));
            builder.AddAttribute(6, "b-v7grzz7xez");
            builder.AddContent(7, tag);
            builder.CloseElement();
            index++;
        }

        builder.CloseElement();
    }

    protected string GetTagCssClass(int tagIndex)
    {
        string css = "";
        css += TagShape.ToCssClass();

        if (tagIndex == _selectedTagIndex)
            css += " Selected";

        return css;
    }

    protected async Task HandleTagClick(int tagIndex)
    {
        await SelectAt(tagIndex);
    }

    /// <summary>
    /// Takes the Tags list on every update, and SelectedTagIndex when the owner passes a new one.
    /// </summary>
    protected override void OnParametersSet()
    {
        _tags = Tags;
        if (SelectedTagIndex != _ownerSelectedTagIndex)
            _selectedTagIndex = _ownerSelectedTagIndex = SelectedTagIndex;
        base.OnParametersSet();
    }

    /// <summary>
    /// After removing the selected tag, selection moves to the last tag, and to none when no tag is
    /// left. With nothing selected, the last tag gets selected instead.
    /// </summary>
    public async Task DeleteSelected()
    {
        if (_tags is not null && _tags.Count > 0)
        {
            if (_selectedTagIndex.HasValue)
            {
                _tags.RemoveAt(_selectedTagIndex.Value);
                await Deselect();
                await TagsChanged.InvokeAsync(_tags);
                await SelectAt(_tags.Count - 1);
            }
            else
            {
                await SelectAt(_tags.Count - 1);
            }
        }
    }

    public async Task Deselect()
    {
        if (_selectedTagIndex.HasValue)
        {
            _selectedTagIndex = null;
            await SelectedTagIndexChanged.InvokeAsync(_selectedTagIndex);
            StateHasChanged();
        }
    }

    /// <summary>
    /// The index must be from 0 to below the count. Out-of-range values are ignored without raising
    /// SelectedTagIndexChanged.
    /// </summary>
    public async Task SelectAt(int index)
    {
        if (_tags is not null && index >= 0 && index < _tags.Count)
        {
            _selectedTagIndex = index;
            await SelectedTagIndexChanged.InvokeAsync(_selectedTagIndex);
            StateHasChanged();
        }
    }
}
