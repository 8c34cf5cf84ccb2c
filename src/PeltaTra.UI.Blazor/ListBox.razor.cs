/*
 * Shows a focusable, keyboard-navigable single-selection list of ItemsSource, rendering items
 * through Virtualize so they are built as they come into view. Mouse down on an item, Home, End,
 * ArrowUp, ArrowDown and the public index overload all end in SelectItemAsync(T). That method
 * stores the item, raises SelectedItemChanged, refocuses the list and raises OnSelect. Arrow
 * navigation finds the current position with IndexOf on a copy of the collection, so it relies on
 * SelectedItem being equal to an item in ItemsSource.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;

using System.Collections.Generic;
using System.Linq;

using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor
{
    public class ListBox<T> : ComponentBase
    {
        /// <summary>
        /// Read by the keydown preventDefault attribute when the list renders. HandleKeyDown clears
        /// it on every key and sets it for the navigation keys it handles.
        /// </summary>
        private bool IsPreventKey;

        private ElementReference _reference;

        [Parameter]
        public string CssClass { get; set; }

        [Parameter]
        public string ItemCssClass { get; set; }

        /// <summary>
        /// Exactly "28px" adds no inline height; any other value sets one on every item, see
        /// GetItemStyle.
        /// </summary>
        [Parameter]
        public string ItemHeight { get; set; } = "28px";

        /// <summary>
        /// Set only by SelectItemAsync(int); selecting by mouse or keyboard leaves it unchanged.
        /// </summary>
        [Parameter]
        public int? ItemIndex { get; set; }

        [Parameter]
        public EventCallback<int?> ItemIndexChanged { get; set; }

        /// <summary>
        /// By default each item is shown inside a span as plain content.
        /// </summary>
        [Parameter]
        public RenderFragment<T> ItemTemplate { get; set; } = context => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddContent(1, context);
            builder.CloseElement();
        };

        [Parameter]
        public ICollection<T> ItemsSource { get; set; }

        [Parameter]
        public EventCallback<T> OnSelect { get; set; }

        [Parameter]
        public T SelectedItem { get; set; }

        [Parameter]
        public string SelectedItemCssClass { get; set; }

        [Parameter]
        public EventCallback<T> SelectedItemChanged { get; set; }

        [Parameter]
        public string Style { get; set; }

        [Parameter]
        public int TabIndex { get; set; } = 0;


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
            builder.AddEventPreventDefaultAttribute(2, "onkeydown", IsPreventKey);
            builder.AddAttribute(3, "class", GetCssClass());
            builder.AddAttribute(4, "style", GetCssStyle());
            builder.AddAttribute(5, "tabindex", TabIndex);
            builder.AddElementReferenceCapture(6, reference => _reference = reference);
            // Without ItemsSource the list renders as an empty focusable div and HandleKeyDown
            // ignores keys.
            if (ItemsSource is not null)
            {
                builder.OpenComponent<Virtualize<T>>(7);
                builder.AddAttribute(8, "Items", ItemsSource);
                builder.AddAttribute(9, "ChildContent", (RenderFragment<T>)(item => itemBuilder =>
                {
                    itemBuilder.OpenElement(10, "div");
                    itemBuilder.AddAttribute(11, "class", GetItemCssClass(item));
                    itemBuilder.AddAttribute(12, "style", GetItemStyle(item));
                    // Selection happens on mouse down, and SelectItemAsync then moves focus to the
                    // list element so the arrow keys act on it.
                    itemBuilder.AddAttribute(13, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectItemAsync(item)));
                    itemBuilder.AddContent(14, ItemTemplate(item));
                    itemBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private string GetCssClass() => "ListBox " + CssClass;

        private string GetCssStyle() => Style ?? "";

        /// <summary>
        /// With ItemCssClass "row" and the item selected, the result is "Item row Selected"; a
        /// non-empty SelectedItemCssClass replaces "Selected".
        /// </summary>
        private string GetItemCssClass(T item)
        {
            var cssClass = "Item ";
            cssClass += ItemCssClass;
            // T's default equality, so equal values of a value type match as well.
            if (EqualityComparer<T>.Default.Equals(item, SelectedItem))
            {
                cssClass += " ";
                cssClass += string.IsNullOrEmpty(SelectedItemCssClass) switch
                {
                    true => "Selected",
                    false => SelectedItemCssClass
                };
            }
            return cssClass;
        }

        /// <summary>
        /// ItemHeight "32px" gives "height: 32px". The item itself is not consulted, so every item
        /// gets the same style.
        /// </summary>
        private string GetItemStyle(T item) => ItemHeight switch
        {
            "28px" => "",
            _ => "height: " + ItemHeight
        };

        /// <summary>
        /// The key checks are separate ifs, but a key matches at most one of them. Home and End on
        /// an empty source select default(T). ArrowUp stays put at index 0 or when the item is not
        /// found (-1). ArrowDown from an item not found gives -1, which is below Count - 1 for any
        /// non-empty source, so it selects the first item; from the last index it stays.
        /// </summary>
        private async Task HandleKeyDown(KeyboardEventArgs eventArgs)
        {
            IsPreventKey = false;
            if (ItemsSource is not null)
            {
                if (eventArgs.Key == "Home")
                {
                    IsPreventKey = true;
                    await SelectItemAsync(ItemsSource.FirstOrDefault());
                }
                if (eventArgs.Key == "End")
                {
                    IsPreventKey = true;
                    await SelectItemAsync(ItemsSource.LastOrDefault());
                }
                if (eventArgs.Key == "ArrowUp" && SelectedItem is not null)
                {
                    IsPreventKey = true;
                    var itemIndex = ItemsSource.ToList().IndexOf(SelectedItem);
                    if (itemIndex > 0)
                    {
                        await SelectItemAsync(ItemsSource.ElementAt(itemIndex - 1));
                    }
                }
                if (eventArgs.Key == "ArrowDown")
                {
                    IsPreventKey = true;
                    if (SelectedItem is not null)
                    {
                        var itemIndex = ItemsSource.ToList().IndexOf(SelectedItem);
                        if (itemIndex < ItemsSource.Count() - 1)
                        {
                            await SelectItemAsync(ItemsSource.ElementAt(itemIndex + 1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ElementAt runs before anything changes, so an out-of-range index throws with ItemIndex
        /// untouched. Otherwise ItemIndexChanged is raised before the item's own selection events.
        /// </summary>
        public async Task SelectItemAsync(int itemIndex)
        {
            if (ItemsSource is not null)
            {
                var item = ItemsSource.ElementAt(itemIndex);
                ItemIndex = itemIndex;
                await ItemIndexChanged.InvokeAsync(ItemIndex);
                await SelectItemAsync(item);
            }
        }

        /// <summary>
        /// The new item is stored and SelectedItemChanged raised first, then focus returns to the
        /// list element captured at render, then OnSelect fires. This needs the list to have
        /// rendered so the element reference exists.
        /// </summary>
        public async Task SelectItemAsync(T item)
        {
            SelectedItem = item;
            await SelectedItemChanged.InvokeAsync(item);
            await _reference.FocusAsync();
            await OnSelect.InvokeAsync(item);
        }
    }
}
