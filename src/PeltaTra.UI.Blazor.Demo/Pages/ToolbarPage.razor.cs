/*
 * Renders the demo page at /Toolbar: a Heading with a reference link, then a Toolbar filled by
 * BuildToolbarContent, whose Sort button gets its popup from BuildSortMenu. Below that come a
 * drop-down of interaction effects and two separate tool buttons. The page's only changing state
 * is _buttonEffect. The drop-down shows it and writes it back through SelectedItemChanged, and the
 * two buttons below read it as their HoverEffect, so picking an item re-renders the page and
 * restyles those buttons. The toolbar buttons take no HoverEffect and are unaffected, and sequence
 * numbers are kept distinct across all three builder methods.
 */
using System.Collections.Generic;
using PeltaTra.UI.Blazor.Demo.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    [Route("/Toolbar")]
    public class ToolbarPage : ComponentBase
    {
        /// <summary>
        /// Current hover effect for the two buttons under the drop-down. It starts as Desaturate,
        /// which is also in _effects, so the initial SelectedItem is one of the offered items.
        /// </summary>
        private InteractionEffect _buttonEffect = InteractionEffect.Desaturate;
        /// <summary>
        /// Items offered by the drop-down, in display order, with None as the top entry. The list
        /// is built once per page instance and never changed afterwards.
        /// </summary>
        private List<InteractionEffect> _effects = new() { InteractionEffect.None, InteractionEffect.Darken, InteractionEffect.Lighten, InteractionEffect.Saturate, InteractionEffect.Desaturate };

        /// <summary>
        /// Builds the page top to bottom. The toolbar contents and the sort menu come from
        /// BuildToolbarContent and BuildSortMenu, passed as RenderFragment delegates that the child
        /// components run with their own builders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Heading>(0);
            builder.AddAttribute(1, "Title", "Toolbar");
            builder.AddAttribute(2, "LinkTitle", "Reference");
            // Heading puts this into the href of its default link with target _blank, so the
            // reference opens in a new tab.
            builder.AddAttribute(3, "LinkUrl", "http://help.vendor.example/en-us/Topic/Library/Blazor/Components/Toolbar");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");
            // AddMarkupContent inserts the string as raw HTML rather than encoded text, so the p
            // and code tags become real elements; any text added this way must already be valid
            // markup.
            builder.AddMarkupContent(5, "<p>ToolButton and ToolDivider components are perfect to be placed on Toolbar component, but can be placed on other places too.</p>\r\n");
            builder.AddMarkupContent(6, "<p><code class=\"parameter\">ButtonStyle</code> parameter can be used for futher styling of button.</p>\r\n\r\n");

            builder.OpenComponent<Toolbar>(7);
            // The method group is converted to a RenderFragment and handed to Toolbar as its
            // ChildContent, so its frames are written through the toolbar's builder rather than
            // this one.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildToolbarContent);
            builder.CloseComponent();

            // Numbering resumes at 42 because BuildToolbarContent and BuildSortMenu together use
            // 9–41, keeping every sequence number in the page distinct.
            builder.AddMarkupContent(42, "\r\n\r\n");
            builder.AddMarkupContent(43, "<p style=\"margin: 1.5em 0\">Effects can be assigned to certain user actions.</p>\r\n\r\n");

            builder.OpenElement(44, "div");
            builder.AddMarkupContent(45, "\r\n    Hover Effect:\r\n    ");
            // DropDownList is generic over InteractionEffect, so ItemsSource, SelectedItem and the
            // change callback all carry the enum type.
            builder.OpenComponent<DropDownList<InteractionEffect>>(46);
            builder.AddAttribute(47, "ItemsSource", _effects);
            builder.AddAttribute(48, "SelectedItem", _buttonEffect);
            // Two-way binding done by hand: SelectedItem pushes the field down and this callback
            // writes the user's choice back. The callback is created with this page as receiver,
            // so the page re-renders after it runs. For example, choosing Lighten sets
            // _buttonEffect to Lighten, and the next render passes Lighten as HoverEffect to both
            // buttons below.
            builder.AddAttribute(49, "SelectedItemChanged", EventCallback.Factory.Create<InteractionEffect>(this, value => _buttonEffect = value));
            // Each item is drawn as a flex row of a small icon and the item's Value. AddContent
            // turns the enum into text by its name, so the row for Darken reads Darken. The outer
            // lambda takes the item's context and returns the fragment that renders it.
            builder.AddAttribute(50, "ItemTemplate", (RenderFragment<StateContext<InteractionEffect>>)(context => item =>
            {
                item.OpenElement(51, "div");
                item.AddAttribute(52, "style", "display: flex; gap: 8px; align-items: center");
                item.AddMarkupContent(53, "<img src=\"images/enumitem.svg\" height=\"16\"> ");
                item.AddContent(54, context.Value);
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(55, "\r\n\r\n");

            builder.OpenElement(56, "div");
            // First separate button: Outlined style plus the selected HoverEffect, with an SVG
            // icon as its only content.
            builder.OpenComponent<ToolButton>(57);
            builder.AddAttribute(58, "ButtonStyle", ButtonStyle.Outlined);
            builder.AddAttribute(59, "HoverEffect", _buttonEffect);
            builder.AddAttribute(60, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(61, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 28 28\"><path d=\"M8.0022 6.24707V7.9953H4.25C3.00736 7.9953 2 9.00266 2 10.2453V21.7453C2 22.9879 3.00736 23.9953 4.25 23.9953H23.7535C24.9961 23.9953 26.0035 22.9879 26.0035 21.7453V10.2453C26.0035 9.00266 24.9961 7.9953 23.7535 7.9953H20.0035V6.24707C20.0035 5.00443 18.9962 3.99707 17.7535 3.99707H10.2522C9.00956 3.99707 8.0022 5.00443 8.0022 6.24707ZM10.2522 5.49707H17.7535C18.1678 5.49707 18.5035 5.83286 18.5035 6.24707V7.9953H9.5022V6.24707C9.5022 5.83286 9.83798 5.49707 10.2522 5.49707ZM4.25 9.4953H23.7535C24.1677 9.4953 24.5035 9.83109 24.5035 10.2453V13.9996H20.5061V12.7496C20.5061 12.3354 20.1703 11.9996 19.7561 11.9996C19.3419 11.9996 19.0061 12.3354 19.0061 12.7496V13.9996H9.0061V12.7496C9.0061 12.3354 8.67032 11.9996 8.2561 11.9996C7.84189 11.9996 7.5061 12.3354 7.5061 12.7496V13.9996H3.5V10.2453C3.5 9.83109 3.83579 9.4953 4.25 9.4953ZM19.0061 15.4996V16.7496C19.0061 17.1638 19.3419 17.4996 19.7561 17.4996C20.1703 17.4996 20.5061 17.1638 20.5061 16.7496V15.4996H24.5035V21.7453C24.5035 22.1595 24.1677 22.4953 23.7535 22.4953H4.25C3.83579 22.4953 3.5 22.1595 3.5 21.7453V15.4996H7.5061V16.7496C7.5061 17.1638 7.84189 17.4996 8.2561 17.4996C8.67032 17.4996 9.0061 17.1638 9.0061 16.7496V15.4996H19.0061Z\"></path></svg>")));
            builder.CloseComponent();
            builder.AddMarkupContent(62, "\r\n    ");
            // This button sets no ButtonStyle, so ToolButton's own default style applies, but it
            // shares the same HoverEffect as the first.
            builder.OpenComponent<ToolButton>(63);
            builder.AddAttribute(64, "HoverEffect", _buttonEffect);
            builder.AddAttribute(65, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(66, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"blue\"><path d=\"M10.5 16C10.5 12.9624 12.9624 10.5 16 10.5C19.0376 10.5 21.5 12.9624 21.5 16C21.5 19.0376 19.0376 21.5 16 21.5C12.9624 21.5 10.5 19.0376 10.5 16ZM16 8C11.5817 8 8 11.5817 8 16C8 20.4183 11.5817 24 16 24C20.4183 24 24 20.4183 24 16C24 11.5817 20.4183 8 16 8ZM30.5 18C30.5 16.067 32.067 14.5 34 14.5C35.933 14.5 37.5 16.067 37.5 18C37.5 19.933 35.933 21.5 34 21.5C32.067 21.5 30.5 19.933 30.5 18ZM34 12C30.6863 12 28 14.6863 28 18C28 21.3137 30.6863 24 34 24C37.3137 24 40 21.3137 40 18C40 14.6863 37.3137 12 34 12ZM33.9992 39C31.8239 39 30.0783 38.6478 28.6836 38.0778C28.7472 37.9985 28.8095 37.9187 28.8704 37.8383C29.3643 37.1868 29.7428 36.5345 30.0329 35.9166C31.0534 36.2717 32.3492 36.5 33.9992 36.5C38.2745 36.5 40.1719 34.9672 41.0618 33.6685C41.5307 32.9841 41.7675 32.2955 41.886 31.7764C41.945 31.5182 41.9734 31.3074 41.9871 31.1683C41.9938 31.0989 41.9969 31.048 41.9982 31.0188C41.9988 31.0054 41.9991 30.9967 41.9992 30.9927V30.75C41.9992 30.0596 41.4395 29.5 40.7492 29.5H30.8629C30.6544 28.5592 30.2154 27.7051 29.6082 27H40.7492C42.8202 27 44.4992 28.6789 44.4992 30.75V31L44.4992 31.0018V31.0037L44.4991 31.008L44.4991 31.0185L44.4986 31.047C44.4981 31.0693 44.4972 31.098 44.4956 31.1328C44.4924 31.2025 44.4864 31.2966 44.4752 31.4118C44.4527 31.6418 44.4088 31.9583 44.3233 32.333C44.1528 33.0795 43.8114 34.0784 43.1241 35.0815C41.7015 37.1578 38.9739 39 33.9992 39ZM6.75 27C4.67893 27 3 28.6789 3 30.75V32C3 32 3 31.9988 3 32.0019L3.00001 32.0041L3.00003 32.0089L3.00014 32.0207L3.00073 32.0528C3.00135 32.078 3.00246 32.1106 3.00446 32.1501C3.00846 32.2292 3.016 32.3364 3.03022 32.4676C3.05859 32.7296 3.11385 33.0904 3.22169 33.5172C3.43707 34.3695 3.86629 35.5005 4.72262 36.6301C6.47781 38.9455 9.825 41 16 41C22.175 41 25.5222 38.9455 27.2774 36.6301C28.1337 35.5005 28.5629 34.3695 28.7783 33.5172C28.8862 33.0904 28.9414 32.7296 28.9698 32.4676C28.984 32.3364 28.9915 32.2292 28.9955 32.1501C28.9975 32.1106 28.9987 32.078 28.9993 32.0528L28.9999 32.0207L29 32.0089L29 32.0041L29 32.0019C29 31.9994 29 32 29 32V30.75C29 28.6789 27.3211 27 25.25 27H6.75ZM5.50128 32.0239C5.50045 32.0075 5.50012 31.9968 5.5 31.9923V30.75C5.5 30.0596 6.05964 29.5 6.75 29.5H25.25C25.9404 29.5 26.5 30.0596 26.5 30.75V31.9923C26.4999 31.9968 26.4996 32.0075 26.4987 32.0239C26.497 32.0584 26.4931 32.1177 26.4843 32.1984C26.4668 32.3602 26.4303 32.6049 26.3545 32.9047C26.2027 33.5055 25.8975 34.312 25.2851 35.1199C24.1028 36.6795 21.575 38.5 16 38.5C10.425 38.5 7.89719 36.6795 6.71488 35.1199C6.10246 34.312 5.79731 33.5055 5.6455 32.9047C5.56975 32.6049 5.5332 32.3602 5.51568 32.1984C5.50695 32.1177 5.50302 32.0584 5.50128 32.0239Z\"></path></svg>")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the toolbar's children in order: a plain icon button, an Outlined Delete button,
        /// a ToolDivider, a Filled icon button and a Sort button carrying a popup menu. None of
        /// them receive HoverEffect, so the drop-down on this page does not change them.
        /// </summary>
        private void BuildToolbarContent(RenderTreeBuilder toolbar)
        {
            // No ButtonStyle is set, so this button shows ToolButton's default, unlike the
            // Outlined and Filled ones that follow.
            toolbar.OpenComponent<ToolButton>(9);
            toolbar.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(11, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"none\"><path d=\"M21.803 6.08544C22.7017 4.26449 25.2983 4.26448 26.197 6.08544L31.0493 15.9174L41.8996 17.494C43.9091 17.786 44.7115 20.2556 43.2574 21.673L35.4061 29.3261L37.2595 40.1325C37.6028 42.1339 35.5021 43.6602 33.7047 42.7152L24 37.6132L14.2952 42.7152C12.4978 43.6602 10.3971 42.1339 10.7404 40.1325L12.5938 29.3261L4.74255 21.673C3.28843 20.2556 4.09083 17.786 6.10037 17.494L16.9506 15.9174L21.803 6.08544ZM24 7.2827L19.1808 17.0474C18.8239 17.7705 18.1341 18.2717 17.3361 18.3877L6.56012 19.9535L14.3577 27.5542C14.9351 28.1171 15.1986 28.9281 15.0623 29.7228L13.2216 40.4553L22.8599 35.3881C23.5736 35.0128 24.4263 35.0129 25.1401 35.3881L34.7784 40.4553L32.9376 29.7228C32.8013 28.9281 33.0648 28.1171 33.6422 27.5542L41.4398 19.9535L30.6638 18.3877C29.8658 18.2717 29.176 17.7705 28.8191 17.0474L24 7.2827Z\" fill=\"#212121\"></path></svg>")));
            toolbar.CloseComponent();
            toolbar.AddMarkupContent(12, "\r\n    ");

            toolbar.OpenComponent<ToolButton>(13);
            toolbar.AddAttribute(14, "ButtonStyle", ButtonStyle.Outlined);
            // The content mixes an SVG with the word Delete, so a ToolButton here holds an icon
            // and text together.
            toolbar.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(16, "<svg viewBox=\"0 0 16 16\" width=\"16\" heigh=\"16\"><path d=\"M6.5 7v4a.5.5 0 001 0V7a.5.5 0 00-1 0zM9 6.5c.28 0 .5.22.5.5v4a.5.5 0 01-1 0V7c0-.28.22-.5.5-.5zM10 4h3a.5.5 0 010 1h-.55l-.76 6.78A2.5 2.5 0 019.21 14H6.79a2.5 2.5 0 01-2.48-2.22L3.55 5H3a.5.5 0 010-1h3a2 2 0 114 0zM8 3a1 1 0 00-1 1h2a1 1 0 00-1-1zM4.56 5l.74 6.67A1.5 1.5 0 006.79 13h2.42c.76 0 1.4-.57 1.5-1.33L11.43 5H4.56z\"></path></svg>\r\n        Delete\r\n    ")));
            toolbar.CloseComponent();
            toolbar.AddMarkupContent(17, "\r\n    ");

            // ToolDivider gets no parameters; it sits between the first two buttons and the last
            // two.
            toolbar.OpenComponent<ToolDivider>(18);
            toolbar.CloseComponent();
            toolbar.AddMarkupContent(19, "\r\n    ");

            toolbar.OpenComponent<ToolButton>(20);
            toolbar.AddAttribute(21, "ButtonStyle", ButtonStyle.Filled);
            toolbar.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(23, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"none\"><path d=\"M11.4999 19V27.75C11.4999 27.9238 11.4637 28.0956 11.3935 28.2546L8.63779 34.5H39.3621L36.6063 28.2546C36.5362 28.0956 36.4999 27.9238 36.4999 27.75V19C36.4999 12.0964 30.9035 6.5 23.9999 6.5C17.0964 6.5 11.4999 12.0964 11.4999 19ZM18 37H8.25422C6.62858 37 5.53945 35.329 6.19571 33.8417L8.99992 27.4865V19C8.99992 10.7157 15.7157 4 23.9999 4C32.2842 4 38.9999 10.7157 38.9999 19V27.4865L41.8042 33.8417C42.4605 35.329 41.3713 37 39.7457 37H30V38C30 41.3137 27.3137 44 24 44C20.6863 44 18 41.3137 18 38V37ZM27.5 37H20.5V38C20.5 39.933 22.067 41.5 24 41.5C25.933 41.5 27.5 39.933 27.5 38V37Z\" fill=\"#212121\"></path></svg>")));
            toolbar.CloseComponent();
            toolbar.AddMarkupContent(24, "\r\n    ");

            toolbar.OpenComponent<ToolButton>(25);
            toolbar.AddAttribute(26, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(27, "\r\n            Sort\r\n        ")));
            // PopupMenu is a RenderFragment parameter separate from ChildContent: the Sort label
            // is the button's face and BuildSortMenu supplies the menu.
            toolbar.AddAttribute(28, "PopupMenu", (RenderFragment)BuildSortMenu);
            toolbar.CloseComponent();
        }

        /// <summary>
        /// Builds one PopupMenu holding a single Sorting group with Ascending and Descending
        /// options, each an SVG icon followed by its label. The nesting runs menu, group, options,
        /// each level passed as the ChildContent of the one above.
        /// </summary>
        private void BuildSortMenu(RenderTreeBuilder menu)
        {
            menu.OpenComponent<PopupMenu>(29);
            // IsOpen is the constant true; the page keeps no state for it and never passes false.
            menu.AddAttribute(30, "IsOpen", true);
            menu.AddAttribute(31, "ChildContent", (RenderFragment)(groups =>
            {
                groups.OpenComponent<PopupMenuGroup>(32);
                groups.AddAttribute(33, "Title", "Sorting");
                groups.AddAttribute(34, "ChildContent", (RenderFragment)(options =>
                {
                    // No click callback is attached to either option, so no page field is set when
                    // one is chosen.
                    options.OpenComponent<PopupMenuOption>(35);
                    options.AddAttribute(36, "ChildContent", (RenderFragment)(content =>
                        content.AddMarkupContent(37, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 24 24\" fill=\"none\"><path d=\"M17.25 2C17.6642 2 18 2.33579 18 2.75V19.4393L20.2197 17.2197C20.5126 16.9268 20.9874 16.9268 21.2803 17.2197C21.5732 17.5126 21.5732 17.9874 21.2803 18.2803L17.7803 21.7803C17.4874 22.0732 17.0126 22.0732 16.7197 21.7803L13.2197 18.2803C12.9268 17.9874 12.9268 17.5126 13.2197 17.2197C13.5126 16.9268 13.9874 16.9268 14.2803 17.2197L16.5 19.4393V2.75C16.5 2.33579 16.8358 2 17.25 2ZM7.76903 2.48694C7.65999 2.19582 7.38266 2.00214 7.07179 2.00002C6.76092 1.9979 6.48097 2.18777 6.36797 2.47738L3.0515 10.9773C2.90094 11.3632 3.09171 11.798 3.47759 11.9486C3.86347 12.0991 4.29834 11.9084 4.4489 11.5225L5.23807 9.49991H8.79389L9.54785 11.5129C9.69313 11.9008 10.1254 12.0975 10.5133 11.9522C10.9012 11.807 11.0978 11.3747 10.9526 10.9868L7.76903 2.48694ZM5.82333 7.99993L7.05234 4.85005L8.23209 7.99993H5.82333ZM4.00049 13.7497C4.00049 13.3355 4.33628 12.9998 4.75049 12.9998H9.50049C9.77393 12.9998 10.0257 13.1486 10.1576 13.3881C10.2894 13.6277 10.2804 13.92 10.1341 14.151L6.11324 20.4998H9.50049C9.9147 20.4998 10.2505 20.8355 10.2505 21.2498C10.2505 21.664 9.9147 21.9997 9.50049 21.9997H4.75049C4.47704 21.9997 4.22527 21.8509 4.09343 21.6114C3.96158 21.3718 3.97057 21.0795 4.11687 20.8485L8.13773 14.4997H4.75049C4.33628 14.4997 4.00049 14.164 4.00049 13.7497Z\" fill=\"#212121\"></path></svg>\r\n                        Ascending\r\n                    ")));
                    options.CloseComponent();
                    options.AddMarkupContent(38, "\r\n                    ");
                    // The second option repeats the first one's shape with its own icon and the
                    // label Descending. Sequences 39–41 keep it distinct from the first option's
                    // 35–37 and the separator's 38.
                    options.OpenComponent<PopupMenuOption>(39);
                    options.AddAttribute(40, "ChildContent", (RenderFragment)(content =>
                        content.AddMarkupContent(41, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 24 24\" fill=\"none\"><path d=\"M4 2.74999C4 2.33578 4.33579 2 4.75 2H9.5C9.77345 2 10.0252 2.14882 10.1571 2.38838C10.2889 2.62794 10.2799 2.92026 10.1336 3.15127L6.11275 9.50001H9.5C9.91421 9.50001 10.25 9.83579 10.25 10.25C10.25 10.6642 9.91421 11 9.5 11H4.75C4.47656 11 4.22478 10.8512 4.09294 10.6116C3.96109 10.3721 3.97008 10.0797 4.11638 9.84872L8.13725 3.49998H4.75C4.33579 3.49998 4 3.1642 4 2.74999ZM6.36797 12.4773C6.48097 12.1877 6.76092 11.9978 7.07179 11.9999C7.38266 12.002 7.65999 12.1957 7.76903 12.4868L10.9526 20.9867C11.0978 21.3746 10.9012 21.8068 10.5133 21.9521C10.1254 22.0974 9.69313 21.9007 9.54785 21.5128L8.79389 19.4998H5.23807L4.4489 21.5224C4.29834 21.9083 3.86347 22.099 3.47759 21.9485C3.09171 21.7979 2.90094 21.363 3.0515 20.9772L6.36797 12.4773ZM8.23209 17.9998L7.05234 14.8499L5.82333 17.9998H8.23209ZM17.25 2C17.6642 2 18 2.33579 18 2.75V19.4393L20.2197 17.2197C20.5126 16.9268 20.9874 16.9268 21.2803 17.2197C21.5732 17.5126 21.5732 17.9874 21.2803 18.2803L17.7803 21.7803C17.4874 22.0732 17.0126 22.0732 16.7197 21.7803L13.2197 18.2803C12.9268 17.9874 12.9268 17.5126 13.2197 17.2197C13.5126 16.9268 13.9874 16.9268 14.2803 17.2197L16.5 19.4393V2.75C16.5 2.33579 16.8358 2 17.25 2Z\" fill=\"#212121\"></path></svg>\r\n                        Descending\r\n                    ")));
                    options.CloseComponent();
                }));
                groups.CloseComponent();
            }));
            menu.CloseComponent();
        }
    }
}
