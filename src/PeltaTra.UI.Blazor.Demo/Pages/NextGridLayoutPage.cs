/*
 * Shows a fixed list of people in a grid that switches between two layouts through a pair of radio
 * buttons. The single _activeLayoutIndex field drives all of it: it is passed to the grid as
 * ActiveGridLayoutIndex, value 0 also turns column headers on, and value 1 also makes the avatar
 * column visible. The radio buttons write the index through InputChanged, and the rerender that
 * follows passes it into the grid. OnInitialized builds the seven-person list once before the
 * first render.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TypeInference = __Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridLayoutPage.TypeInference;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    [Route("/NextGridLayout")]
    public class NextGridLayoutPage : ComponentBase
    {
        /// <summary>
        /// Defaults to 0, so the first render has the Details radio checked, headers shown and the
        /// avatar column hidden.
        /// </summary>
        private int _activeLayoutIndex;
        /// <summary>
        /// Null until OnInitialized fills it; that method runs before the first render, so the grid
        /// never receives null here.
        /// </summary>
        private ICollection<Person> Persons;

        /// <summary>
        /// Names default to "" so the text columns never get null; Salary is nullable and passed to
        /// the spin column as is.
        /// </summary>
        private class Person
        {
            public string FirstName { get; set; } = "";
            public string LastName { get; set; } = "";
            public double? Salary { get; set; }
        }


        private void ChangeLayout(int index)
        {
            _activeLayoutIndex = index;
            StateHasChanged();
        }

        /// <summary>
        /// Builds the list once per component instance; the list is not rebuilt on later renders.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            Persons = new List<Person>
            {
                new Person { FirstName = "Jim", LastName = "Anderson", Salary = 41000 },
                new Person { FirstName = "Lisa", LastName = "Jordan", Salary = 41500 },
                new Person { FirstName = "George", LastName = "Peter", Salary = 41000 },
                new Person { FirstName = "Michael", LastName = "Johnson", Salary = 41500 },
                new Person { FirstName = "Anne", LastName = "George", Salary = 41500 },
                new Person { FirstName = "Phil", LastName = "Jordan", Salary = 43000 },
                new Person { FirstName = "Dona", LastName = "Simpson", Salary = 41000 }
            };

            StateHasChanged();
        }

        /// <summary>
        /// Integer arguments are fixed sequence numbers for the render diff. Layout is a heading, a
        /// row of two radio buttons, then a flex row holding grid, splitter and info panel.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Blazor.Demo.Components.Heading>(0);
            __builder.AddAttribute(1, "Title", "NextGrid Layouts");
            __builder.AddAttribute(2, "LinkTitle", "Reference");
            __builder.AddAttribute(3, "LinkUrl", "http://help.example/en-us/Topic/Library/Blazor/Components/NextGrid");
            __builder.CloseComponent();

            __builder.AddMarkupContent(4, "\r\n\r\n");
            __builder.OpenElement(5, "section");
            __builder.AddAttribute(6, "style", "display: flex; gap: 8px; padding: 0 0 16px 0;");
            __builder.OpenComponent<RadioButton<int>>(7);
            __builder.AddAttribute(8, "Name", "Layout");
            __builder.AddAttribute(9, "Value", 0);
            // Both radio buttons share the name "Layout" and read the same field; the one whose
            // Value equals _activeLayoutIndex is shown checked.
            __builder.AddAttribute(10, "Input", _activeLayoutIndex);
            __builder.AddAttribute(11, "InputChanged", EventCallback.Factory.Create<int>(this, __value => _activeLayoutIndex = __value));
            __builder.AddAttribute(12, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(13, "Details");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(14, "\r\n    ");
            __builder.OpenComponent<RadioButton<int>>(15);
            __builder.AddAttribute(16, "Name", "Layout");
            __builder.AddAttribute(17, "Value", 1);
            __builder.AddAttribute(18, "Input", _activeLayoutIndex);
            __builder.AddAttribute(19, "InputChanged", EventCallback.Factory.Create<int>(this, __value => _activeLayoutIndex = __value));
            __builder.AddAttribute(20, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(21, "Stack");
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\r\n\r\n");
            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "style", "display: flex");
            __builder.OpenComponent<NextGrid<Person>>(25);
            __builder.AddAttribute(26, "ItemsSource", Persons);
            __builder.AddAttribute(27, "ActiveGridLayoutIndex", _activeLayoutIndex);
            __builder.AddAttribute(28, "style", "width: 440px; flex-shrink: 0");
            // Headers appear only for index 0; with index 1 they are hidden.
            __builder.AddAttribute(29, "ShowHeaders", _activeLayoutIndex == 0);
            __builder.AddAttribute(30, "ChildContent", (RenderFragment)((__builder2) =>
            {
                TypeInference.CreateDetailsGridLayout_0<Person>(__builder2, 31, null);
                __builder2.AddMarkupContent(32, "\r\n        ");

                // The stacks layout receives "120px"; the details layout above receives no extra
                // setting.
                TypeInference.CreateStacksGridLayout_1<Person>(__builder2, 33, null, 34, "120px");
                __builder2.AddMarkupContent(35, "\r\n        ");

                __builder2.OpenComponent<GridColumn<Person, object>>(36);
                __builder2.AddAttribute(37, "HeaderText", "Avatar");
                // The avatar column is visible only when index 1 is active.
                __builder2.AddAttribute(38, "Visible", _activeLayoutIndex == 1);
                __builder2.AddAttribute(39, "CellTemplate", (RenderFragment<Person>)((context) => (__builder3) =>
                {
                    // Every row shows the same fixed markup here; context is not read.
                    __builder3.AddMarkupContent(40, "<div class=\"stack-avatar\">\r\n                    AB\r\n                </div>");
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(41, "\r\n        ");

                // The lambda selects the cell value per person, here FirstName.
                TypeInference.CreateTextColumn_2<Person>(__builder2, 42, null, 43, "First Name", 44, "FirstName", 45, true, 46, "100px", 47, (person) => person.FirstName);
                __builder2.AddMarkupContent(48, "\r\n        ");

                TypeInference.CreateTextColumn_3<Person>(__builder2, 49, null, 50, "Last Name", 51, "LastName", 52, true, 53, "100px", 54, (person) => person.LastName);
                __builder2.AddMarkupContent(55, "\r\n        ");

                // The selector returns double?, so a person without a salary passes null to the
                // column.
                TypeInference.CreateSpinColumn_4<Person>(__builder2, 56, null, 57, "Salary", 58, "Salary", 59, true, 60, "80px", 61, true, 62, (person) => person.Salary);
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(63, "\r\n    ");
            __builder.OpenComponent<Splitter>(64);
            __builder.AddAttribute(65, "Orientation", Orientation.Vertical);
            __builder.CloseComponent();
            __builder.AddMarkupContent(66, "\r\n    ");
            __builder.OpenComponent<IconPanel>(67);
            __builder.AddAttribute(68, "Header", "Info");
            __builder.AddAttribute(69, "style", "padding: 8px");
            __builder.AddAttribute(70, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(71, "<p>NextGrid comes with 2 different grid layouts that can be customised separately and be set as an active at any moment.</p>");
            }));
            __builder.CloseComponent();
            // Closes the flex row opened before the grid.
            __builder.CloseElement();
        }
    }
}
