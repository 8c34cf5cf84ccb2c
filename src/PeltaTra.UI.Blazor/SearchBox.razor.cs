/*
 * Text box with autocomplete and tag entry. Each input stores and reports the text, then filters
 * ItemsSource by case-insensitive containment of each item's ToString. Matches are listed in a
 * DropPanel, where _selectedIndex tracks the keyboard highlight. Choosing a result by Enter or
 * click raises SelectedChanged, then adds the result as a tag when TagsSeparator is set, or puts
 * it into the text otherwise. Typing the separator turns the current text into a tag. Tags are
 * shown in a TagsBar, whose captured reference lets Backspace delete a selected tag. _value,
 * _searchResults, _selectedIndex and _preventDefault are set by the handlers and read while
 * rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor
{
    public class SearchBox<T> : ComponentBase
    {
        /// <summary>
        /// Text shown in the input. It is copied from Value only in OnInitialized; later it changes
        /// through typing, SetValue and AddTag.
        /// </summary>
        private string _value;
        /// <summary>
        /// Read at render time as the preventDefault flag of the input's keydown; HandleKeyDown
        /// sets it to true only when the separator key was pressed.
        /// </summary>
        private bool _preventDefault;
        /// <summary>
        /// A deferred Where/Take query, so each Count or ElementAt call filters the list again.
        /// Null means no drop-down is shown.
        /// </summary>
        private IEnumerable<T> _searchResults;
        /// <summary>
        /// Null means no result is highlighted; otherwise it is a position within _searchResults.
        /// </summary>
        private int? _selectedIndex;
        /// <summary>
        /// Set only while the TagsBar is rendered, which happens only when Tags is non-empty.
        /// </summary>
        private TagsBar _tagsBar;

        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public IEnumerable ItemsSource { get; set; }

        [Parameter]
        public string Placeholder { get; set; }

        [Parameter]
        public T Selected { get; set; }

        [Parameter]
        public EventCallback<T> SelectedChanged { get; set; }

        /// <summary>
        /// Text shorter than this clears the results instead of searching.
        /// </summary>
        [Parameter]
        public int MinCharacterCount { get; set; } = 1;

        [Parameter]
        public int SearchLimit { get; set; } = 10;

        [Parameter]
        public RenderFragment<SearchResultContext<T>> ItemTemplate { get; set; } = (SearchResultContext<T> context) => builder =>
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "b-cbwwqsiooo");
            builder.AddContent(31, context.Result);
            builder.CloseElement();
        };

        [Parameter]
        public char? TagsSeparator { get; set; } = ',';

        [Parameter]
        public List<string> Tags { get; set; } = new();

        [Parameter]
        public EventCallback<List<string>> TagsChanged { get; set; }

        [Parameter]
        public TagShape TagShape { get; set; } = TagShape.Rounded;

        private string GetResultCssClass(bool isSelected)
        {
            if (!isSelected)
            {
                return "SearchResult";
            }

            return "SearchResult Selected";
        }

        protected async Task HandleInput(ChangeEventArgs eventArgs)
        {
            // A null input value becomes "", so both SetValue and Search always receive a string.
            string newValue = eventArgs.Value?.ToString() ?? "";
            // The value is stored and reported before searching, so the search uses the same text
            // the owner was told about.
            await SetValue(newValue);
            await Search(newValue);
        }

        protected async Task HandleKeyDown(KeyboardEventArgs eventArgs)
        {
            // Navigation keys only act while results exist.
            if (_searchResults != null)
            {
                switch (eventArgs.Key)
                {
                    case "Enter":
                        // The bounds check matters when there are no results, where End leaves the
                        // index at -1.
                        if (_selectedIndex >= 0 && _selectedIndex < _searchResults.Count())
                        {
                            T selected = _searchResults.ElementAt(_selectedIndex.Value);
                            Select(selected);
                        }
                        break;
                    case "Escape":
                        // No explicit StateHasChanged is needed here, since handling the DOM event
                        // re-renders the component and the drop-down disappears with the null
                        // results.
                        _searchResults = null;
                        break;
                    case "Home":
                        _selectedIndex = 0;
                        StateHasChanged();
                        break;
                    case "End":
                        // With 3 results, End highlights index 2.
                        _selectedIndex = _searchResults.Count() - 1;
                        StateHasChanged();
                        break;
                    case "ArrowUp":
                        // A null index stays null after subtracting 1, so the ?? starts from the
                        // last result; for example, with 3 results the index becomes 2. It stops
                        // at the first result.
                        _selectedIndex = Math.Max(_selectedIndex - 1 ?? _searchResults.Count() - 1, 0);
                        StateHasChanged();
                        break;
                    case "ArrowDown":
                        // A null index becomes 0, so the first ArrowDown highlights the first
                        // result. It stops at the last result.
                        _selectedIndex = Math.Min(_selectedIndex + 1 ?? 0, _searchResults.Count() - 1);
                        StateHasChanged();
                        break;
                    default:
                        break;
                }
            }

            if (_tagsBar != null)
            {
                // Backspace in an empty box deletes the selected tag; any other key clears the tag
                // selection.
                if (eventArgs.Key == "Backspace" && string.IsNullOrEmpty(_value))
                {
                    await _tagsBar.DeleteSelected();
                }
                else
                {
                    await _tagsBar.Deselect();
                }
            }

            // Разделитель вводится клавиатурой на подобии "запятая/английская".
            // Чтобы не вводить его "запятой/русской" в последствии.
            _preventDefault = false;

            // With the default ',' separator, pressing "," matches, so its character is kept out
            // of the input and any non-blank text becomes a tag.
            if (eventArgs.Key == TagsSeparator.ToString())
            {
                _preventDefault = true;

                if (!string.IsNullOrWhiteSpace(_value))
                {
                    AddTag(_value);
                }
            }
        }

        /// <summary>
        /// Changes the Tags list in place and reports it through TagsChanged, which is not awaited.
        /// </summary>
        public void AddTag(string value)
        {
            // The same list object the owner passed in is changed.
            Tags.Add(value);
            TagsChanged.InvokeAsync(Tags);
            // The text is cleared and a render is requested so the emptied input shows at once.
            _value = "";
            StateHasChanged();
        }

        /// <summary>
        /// Resets result, highlight and key-blocking state without requesting a render; callers
        /// either render afterwards or are inside an event that does.
        /// </summary>
        public void ClearSearch()
        {
            _searchResults = null;
            _selectedIndex = null;
            _preventDefault = false;
        }

        protected async Task Search(string text)
        {
            // For example, with MinCharacterCount 1 and text "ab", items whose ToString contains
            // "ab" in the current culture, ignoring case, are kept. An item equal to "ab" is left
            // out, and at most SearchLimit items are taken.
            if (ItemsSource != null && !string.IsNullOrWhiteSpace(text) && text.Length >= MinCharacterCount)
            {
                // Cast throws InvalidCastException when an item of ItemsSource is not a T.
                List<T> items = ItemsSource.Cast<T>().ToList();

                if (items != default)
                {
                    _searchResults = items.Where(x => x.ToString().Contains(text, StringComparison.CurrentCultureIgnoreCase)
                    && !x.ToString().Equals(text, StringComparison.CurrentCultureIgnoreCase))
                        .Take(SearchLimit);
                    StateHasChanged();
                }
            }
            else
            {
                ClearSearch();
            }
        }

        public async void Select(T value)
        {
            // SelectedChanged is raised first, even for a null value; a null value then adds no
            // tag and leaves the text and results unchanged.
            await SelectedChanged.InvokeAsync(value);

            string result = value?.ToString();

            if (result != default)
            {
                if (TagsSeparator.HasValue)
                {
                    AddTag(result);
                }
                else
                {
                    await SetValue(result);
                }

                ClearSearch();
            }
        }

        /// <summary>
        /// The box starts with the text of the Value parameter.
        /// </summary>
        protected override void OnInitialized()
        {
            _value = Value;
            base.OnInitialized();
        }

        protected async Task SetValue(string newValue)
        {
            // The field is updated before ValueChanged is raised, so the next render shows the new
            // text whether or not the owner binds Value.
            _value = newValue;
            await ValueChanged.InvokeAsync(_value);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "SearchBoxBase");
            __builder.AddAttribute(2, "b-cbwwqsiooo");
            __builder.OpenComponent<TextBoxPanel>(3);
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder2)
            {
                // The tag bar, and with it the _tagsBar reference, exists only while there is at
                // least one tag.
                if (Tags.Count > 0)
                {
                    __builder2.OpenComponent<TagsBar>(5);
                    __builder2.AddAttribute(6, "TagShape", TagShape);
                    __builder2.AddAttribute(7, "Tags", Tags);
                    // A tag deleted in the bar is passed on, so an owner bound to Tags hears of it too.
                    __builder2.AddAttribute(8, "TagsChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(EventCallback.Factory.Create<List<string>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, (List<string> __value) => TagsChanged.InvokeAsync(Tags = __value), Tags))));
                    __builder2.AddComponentReferenceCapture(9, (object __value) =>
                    {
                        _tagsBar = (TagsBar)__value;
                    }
                    );
                    __builder2.CloseComponent();
                }
                __builder2.OpenElement(10, "input");
                __builder2.AddAttribute(11, "type", "text");
                __builder2.AddAttribute(12, "value", _value);
                __builder2.AddAttribute(13, "placeholder", Placeholder);
                __builder2.AddAttribute(14, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInput));
                __builder2.AddAttribute(15, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
                // The flag set by the previous HandleKeyDown is written to the input's keydown
                // preventDefault setting.
                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 16, "onkeydown", _preventDefault);
                __builder2.AddAttribute(17, "b-cbwwqsiooo");
                __builder2.CloseElement();
            }
            );
            __builder.CloseComponent();
            // With no results, Count on null gives null, which becomes 0, so the drop-down is not
            // rendered.
            if ((_searchResults?.Count()).GetValueOrDefault() > 0)
            {
                // A running counter matches each rendered row to _selectedIndex; for example, the
                // second row has index 1 and gets "SearchResult Selected" when _selectedIndex is
                // 1.
                int index = 0;
                __builder.OpenComponent<DropPanel>(18);
                __builder.AddAttribute(19, "AddPadding", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(value: false));
                __builder.AddAttribute(20, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder2)
                {
                    __builder2.OpenElement(21, "div");
                    __builder2.AddAttribute(22, "class", "SearchResults");
                    __builder2.AddAttribute(23, "b-cbwwqsiooo");
                    foreach (T result in _searchResults)
                    {
                        string text = result?.ToString() ?? "";
                        __builder2.OpenElement(24, "a");
                        __builder2.AddAttribute(25, "class", GetResultCssClass(index == _selectedIndex));
                        // Each row's click selects the result captured for that row.
                        __builder2.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, delegate()
                        {
                            Select(result);
                        }
                        ));
                        __builder2.AddAttribute(27, "b-cbwwqsiooo");
                        // The template receives the result's ToString text, or "" when the result
                        // is null, together with the result itself.
                        __builder2.AddContent(28, ItemTemplate(new SearchResultContext<T>(text, result)));
                        __builder2.CloseElement();
                        index++;
                    }
                    __builder2.CloseElement();
                }
                );
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
    }
}
