// Stands in for the phone platform: in place of native renderers, this walks the visible Xamarin.Forms
// tree and "draws" it as lines of text, building list rows through their real item templates, and notes
// what on the screen can be tapped, typed into, picked or toggled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PhoneStandIn
{
    internal enum TargetKind { Tap, Field, Pick, Toggle, Answer }

    /// <summary>Something on the screen a command can act on, named by the text the user sees.</summary>
    internal sealed class Target
    {
        public TargetKind Kind;
        public string Name, Label;
        public Element Element;
        public Func<string> Act;
        public int Layer;
    }

    /// <summary>An open alert or action sheet, answered with one of its buttons.</summary>
    internal sealed class Dialog
    {
        public string Text;
        public string PromptValue;
        public List<string> Buttons = new List<string>();
        public Action<string> Answer;
        public Action Dismiss;
    }

    internal sealed class ScreenModel
    {
        public List<string> Lines = new List<string>();
        public List<Target> Targets = new List<Target>();
        public List<(Element View, int Layer)> Refreshers = new List<(Element, int)>();
        public int TopLayer;
        public string Text => string.Join("\n", Lines) + "\n";
    }

    internal sealed class ScreenReader
    {
        private sealed class Row { public object Item; public DataTemplate Template; public View View; public bool Used; }
        private sealed class RowCache { public readonly Dictionary<string, List<Row>> Slots = new Dictionary<string, List<Row>>(); }

        private static readonly PropertyInfo LoadTemplate = typeof(ElementTemplate).GetProperty("LoadTemplate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        private readonly ConditionalWeakTable<ItemsView, RowCache> caches = new ConditionalWeakTable<ItemsView, RowCache>();
        private readonly ConditionalWeakTable<ScrollView, object> scrollHooked = new ConditionalWeakTable<ScrollView, object>();
        private readonly Func<IEnumerable<Page>> popups;
        private readonly Func<IReadOnlyList<Dialog>> dialogs;
        private readonly Func<string> loading;
        private ScreenModel model;
        private readonly List<Func<string>> handlers = new List<Func<string>>();
        private readonly HashSet<Func<string>> rowHandlers = new HashSet<Func<string>>();
        private int layer, rowDepth = -1;
        private bool rowStart, indented;
        private string lastText;

        /// <summary>True when the last Read built new list rows (templates ran), which counts as app activity.</summary>
        public bool Created { get; private set; }

        private readonly Action<Exception> failed;

        public ScreenReader(Func<IEnumerable<Page>> popups, Func<IReadOnlyList<Dialog>> dialogs, Func<string> loading, Action<Exception> failed)
        {
            this.failed = failed;
            this.popups = popups;
            this.dialogs = dialogs;
            this.loading = loading;
        }

        /// <summary>The pages a user sees now, outermost first: the main page (or top modal page) and what it
        /// shows (navigation top, flyout detail and, when open, the flyout, current tab), then the popups.</summary>
        public static List<Page> VisiblePages(Application app, IEnumerable<Page> popupPages)
        {
            var pages = new List<Page>();
            Page root = app?.MainPage;
            var modals = root?.Navigation?.ModalStack;
            if (modals != null && modals.Count > 0) root = modals[modals.Count - 1];
            AddPage(root, pages);
            foreach (var popup in popupPages) AddPage(popup, pages);
            return pages;
        }

        private static void AddPage(Page page, List<Page> pages)
        {
            if (page == null || pages.Contains(page)) return;
            pages.Add(page);
            switch (page)
            {
                case NavigationPage navigation: AddPage(navigation.CurrentPage, pages); break;
                case FlyoutPage flyout:
                    if (flyout.IsPresented) AddPage(flyout.Flyout, pages);
                    AddPage(flyout.Detail, pages);
                    break;
                case TabbedPage tabs: AddPage(tabs.CurrentPage, pages); break;
                case CarouselPage carousel: AddPage(carousel.CurrentPage, pages); break;
            }
        }

        public ScreenModel Read(Application app)
        {
            model = new ScreenModel();
            handlers.Clear();
            rowHandlers.Clear();
            layer = 0;
            indented = false;
            rowDepth = -1;
            rowStart = false;
            lastText = null;
            Created = false;
            Page root = app?.MainPage;
            var modals = root?.Navigation?.ModalStack;
            if (modals != null && modals.Count > 0) root = modals[modals.Count - 1];
            if (root == null)
            {
                model.Lines.Add("== (no page) ==");
                return model;
            }
            Page leaf = Leaf(root);
            model.Lines.Add("== " + (string.IsNullOrWhiteSpace(leaf.Title) ? leaf.GetType().Name : Clean(leaf.Title)) + " ==");
            var toolbar = new List<ToolbarItem>();
            for (Page p = leaf; p != null; p = p.Parent as Page) toolbar.InsertRange(0, p.ToolbarItems);
            if (toolbar.Count > 0)
            {
                var line = new StringBuilder("Toolbar:");
                foreach (var item in toolbar)
                {
                    string text = string.IsNullOrEmpty(item.Text) ? "icon " + Source(item.IconImageSource) : item.Text;
                    line.Append(" (").Append(text).Append(')');
                    var it = item;
                    AddTarget(TargetKind.Tap, text, item, () => { if (!it.IsEnabled) return "?? disabled"; ((IMenuItemController)it).Activate(); return null; });
                }
                model.Lines.Add(line.ToString());
            }
            if (leaf.IsBusy) model.Lines.Add("(busy)");
            RenderPage(root, 0);
            var popupPages = popups().ToList();
            if (popupPages.Count > 0)
            {
                layer++;
                var top = popupPages[popupPages.Count - 1];
                model.Lines.Add("--- popup" + (string.IsNullOrWhiteSpace(top.Title) ? "" : ": " + Clean(top.Title)) + " ---");
                handlers.Clear();
                indented = false;
                RenderPage(top, 1);
            }
            string busy = loading();
            if (busy != null) model.Lines.Add("LOADING " + busy);
            var open = dialogs();
            if (open.Count > 0)
            {
                layer++;
                var dialog = open[open.Count - 1];
                model.Lines.Add(dialog.PromptValue == null ? dialog.Text : dialog.Text.Replace("\u0001", dialog.PromptValue));
                foreach (var button in dialog.Buttons)
                {
                    var d = dialog;
                    var b = button;
                    AddTarget(TargetKind.Answer, b, null, () => { d.Answer(b); return null; });
                }
            }
            model.TopLayer = layer;
            return model;
        }

        private static Page Leaf(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation when navigation.CurrentPage != null: return Leaf(navigation.CurrentPage);
                case FlyoutPage flyout when flyout.Detail != null: return Leaf(flyout.Detail);
                case TabbedPage tabs when tabs.CurrentPage != null: return Leaf(tabs.CurrentPage);
                case CarouselPage carousel when carousel.CurrentPage != null: return Leaf(carousel.CurrentPage);
                default: return page;
            }
        }

        private void RenderPage(Page page, int depth)
        {
            switch (page)
            {
                case null: return;
                case NavigationPage navigation: RenderPage(navigation.CurrentPage, depth); break;
                case FlyoutPage flyout:
                    RenderPage(flyout.Detail, depth);
                    if (flyout.IsPresented)
                    {
                        layer++;
                        handlers.Clear();
                        indented = false;
                        model.Lines.Add("--- menu ---");
                        RenderPage(flyout.Flyout, depth + 1);
                    }
                    break;
                case TabbedPage tabs:
                    var line = new StringBuilder("Tabs:");
                    foreach (var child in tabs.Children)
                    {
                        string title = TabTitle(child);
                        line.Append(child == tabs.CurrentPage ? " [" + title + "]" : " " + title);
                        var c = child;
                        AddTarget(TargetKind.Tap, title, child, () => { tabs.CurrentPage = c; return null; });
                    }
                    model.Lines.Add(Indent(depth) + line);
                    RenderPage(tabs.CurrentPage, depth);
                    break;
                case CarouselPage carousel: RenderPage(carousel.CurrentPage, depth); break;
                case ContentPage content: Visit(content.Content, depth); break;
                default:
                    foreach (var child in ((IElementController)page).LogicalChildren) Visit(child, depth);
                    break;
            }
        }

        private static string TabTitle(Page page)
        {
            if (!string.IsNullOrWhiteSpace(page.Title)) return Clean(page.Title);
            if (page is NavigationPage navigation && navigation.RootPage != null) return TabTitle(navigation.RootPage);
            return page.GetType().Name;
        }

        // ---- the element walk ----

        private void Visit(Element element, int depth)
        {
            if (element == null) return;
            if (element is VisualElement visual && !visual.IsVisible) return;
            int pushed = 0;
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                handlers.Add(() =>
                {
                    // Every TapGestureRecognizer on the view fires on this one tap, whatever its
                    // NumberOfTapsRequired. On a device, a recognizer that needs two taps fires
                    // only on a double tap.
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
                    return null;
                });
                pushed++;
            }
            try { VisitElement(element, depth); }
            finally { handlers.RemoveRange(handlers.Count - pushed, pushed); }
        }

        private void VisitElement(Element element, int depth)
        {
            switch (element)
            {
                case Label label: Text(LabelText(label), label, depth); return;
                case Button button:
                    string buttonText = Clean(button.Text);
                    if (buttonText.Length == 0 && GlyphCode(button.Text).Length > 0) buttonText = "icon" + GlyphCode(button.Text);
                    if (buttonText.Length == 0) buttonText = button.ImageSource != null ? "image: " + Source(button.ImageSource) : "button";
                    Emit("(" + buttonText + ")", depth, TargetKind.Tap, buttonText, button, Click(button, () => ((IButtonController)button).SendClicked()));
                    return;
                case ImageButton imageButton:
                    string imageName = "image: " + Source(imageButton.Source);
                    Emit("(" + imageName + ")", depth, TargetKind.Tap, imageName, imageButton, Click(imageButton, () => ((IButtonController)imageButton).SendClicked()));
                    return;
                case Entry entry: Field(entry, entry.Placeholder, entry.Text, entry.IsPassword, depth); return;
                case Editor editor: Field(editor, editor.Placeholder, editor.Text, false, depth); return;
                case SearchBar search: Field(search, search.Placeholder, search.Text, false, depth); return;
                case Picker picker:
                    string pickerName = FirstNonEmpty(Clean(picker.Title), SiblingText(picker, true), lastText, "picker");
                    string selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    Emit("{" + pickerName + ": " + Clean(selected) + "}", depth, TargetKind.Pick, Clean(picker.Title), picker, null, SiblingText(picker, true) ?? lastText);
                    return;
                case DatePicker date:
                    string dateName = FirstNonEmpty(SiblingText(date, true), lastText, "date");
                    // The date is always shown as yyyy-MM-dd in the invariant culture, whatever
                    // the DatePicker's Format is. On a device the picker displays its text through
                    // Format, which defaults to the short date pattern.
                    Emit("{" + dateName + ": " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "}", depth, TargetKind.Pick, dateName, date, null);
                    return;
                case TimePicker time:
                    string timeName = FirstNonEmpty(SiblingText(time, true), lastText, "time");
                    // The time is always shown as hh:mm in the invariant culture, whatever the
                    // TimePicker's Format is. On a device the picker displays its text through
                    // Format, which defaults to the short time pattern.
                    Emit("{" + timeName + ": " + time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + "}", depth, TargetKind.Pick, timeName, time, null);
                    return;
                case Switch toggle:
                    string switchName = FirstNonEmpty(SiblingText(toggle, true), SiblingText(toggle, false), "switch");
                    Emit(switchName + " [" + (toggle.IsToggled ? "on" : "off") + "]", depth, TargetKind.Toggle, switchName, toggle, null);
                    return;
                case CheckBox check:
                    string checkName = FirstNonEmpty(SiblingText(check, true), SiblingText(check, false), "checkbox");
                    Emit((check.IsChecked ? "[x] " : "[ ] ") + Short(checkName), depth, TargetKind.Toggle, checkName, check, null);
                    return;
                case Image image:
                    if (image.Source is FontImageSource) Text("", image, depth);
                    else if (image.Source != null) Text("[image: " + Source(image.Source) + "]", image, depth);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning) Text("(loading...)", indicator, depth);
                    return;
                case ProgressBar progress: Text("[progress " + Math.Round(progress.Progress * 100) + "%]", progress, depth); return;
                case WebView web:
                    // An HTML source is shown only as its text, with tags, scripts and styles
                    // stripped. A URL source is shown only as its address. This reader loads no
                    // page and runs no script, unlike a device's WebView.
                    if (web.Source is HtmlWebViewSource html) Text(StripHtml(html.Html), web, depth);
                    else if (web.Source is UrlWebViewSource url) Text("[web: " + url.Url + "]", web, depth);
                    return;
                case BoxView _: return;
                case ListView list: VisitListView(list, depth); return;
                case ItemsView items: VisitItemsView(items, depth); return;
                case RefreshView refresh:
                    if (refresh.IsEnabled) model.Refreshers.Add((refresh, layer));
                    if (refresh.IsRefreshing) Text("(refreshing...)", refresh, depth);
                    Visit(refresh.Content, depth);
                    return;
                case ScrollView scroll:
                    HookScrolling(scroll);
                    Visit(scroll.Content, depth);
                    return;
                case Layout layout: VisitLayout(layout, depth); return;
            }
            // A SkiaSharp canvas adds no line, because this reader neither raises its PaintSurface
            // event nor reads what it would draw. On a device the PaintSurface handler paints it.
            if (element is SKCanvasView) return;
            if (element is Map map)
            {
                VisitMap(map, depth);
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren) Visit(child, depth);
        }

        private void VisitLayout(Layout layout, int depth)
        {
            var children = ((IElementController)layout).LogicalChildren.OfType<VisualElement>().Where(c => c.IsVisible).ToList();
            if (layout is Grid) children = children.Select((c, i) => (c, i)).OrderBy(x => Grid.GetRow(x.c)).ThenBy(x => Grid.GetColumn(x.c)).ThenBy(x => x.i).Select(x => x.c).ToList();
            if (BindableLayout.GetItemsSource(layout) != null)
            {
                // Rows of a bindable layout sit at the layout's own depth, like the rows of a CollectionView.
                foreach (var child in children) VisitRow(child, depth, null);
                return;
            }
            // The outermost layout with several children (of the page, or of a row) does not indent them.
            bool outermost = children.Count > 1 && !indented;
            int childDepth = children.Count > 1 && indented ? depth + 1 : depth;
            if (outermost) indented = true;
            try
            {
                foreach (var child in children) Visit(child, childDepth);
            }
            finally
            {
                if (outermost) indented = false;
            }
        }

        /// <summary>A ScrollView asks its renderer to scroll and waits for it to say it has (ScrollToAsync): the
        /// phone scrolls at once, on the next main-loop turn.</summary>
        private void HookScrolling(ScrollView scroll)
        {
            if (scrollHooked.TryGetValue(scroll, out _)) return;
            scrollHooked.Add(scroll, scroll);
            ((IScrollViewController)scroll).ScrollToRequested += (sender, e) => Device.BeginInvokeOnMainThread(() =>
            {
                var controller = (IScrollViewController)scroll;
                // Only a request by position moves the view here. A request to scroll to an
                // element (ScrollToMode.Element) moves nothing and is only reported as finished,
                // and the animate flag is ignored. On a device the renderer first works out the
                // element's offset and scrolls there.
                if (e.Mode == ScrollToMode.Position) controller.SetScrolledPosition(e.ScrollX, e.ScrollY);
                controller.SendScrollFinished();
            });
        }

        /// <summary>A map prints its pins; tapping one opens its info window (the stand-in's SendInfoWindowClick).</summary>
        private void VisitMap(Map map, int depth)
        {
            foreach (var pin in map.Pins.ToList())
            {
                string label = Clean(pin.Label);
                var p = pin;
                // A tap on a pin here goes straight to the info-window click. It raises no
                // PinClicked and leaves SelectedPin unchanged. On a device, a first tap on a pin
                // selects it and opens its info window, and only a tap on that window raises
                // InfoWindowClicked.
                Emit("pin: " + label, depth, TargetKind.Tap, label, map, () => { map.SendInfoWindowClick(p); return null; });
            }
        }

        // ---- ListView: rows are the cells ListView itself makes from its template ----

        private void VisitListView(ListView list, int depth)
        {
            var controller = (IListViewController)list;
            if (list.IsPullToRefreshEnabled && controller.RefreshAllowed) model.Refreshers.Add((list, layer));
            if (list.IsRefreshing) Text("(refreshing...)", list, depth);
            Visit(controller.HeaderElement, depth);
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    if (group.HeaderContent != null) VisitCell(group.HeaderContent, depth, null);
                    for (int i = 0; i < group.Count; i++)
                    {
                        var cell = group[i];
                        int gi = g, ii = i;
                        VisitRow(cell, depth + 1, RowTap(list, cell, () => controller.NotifyRowTapped(gi, ii, cell)));
                    }
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var cell = items[i];
                    int ii = i;
                    VisitRow(cell, depth, RowTap(list, cell, () => controller.NotifyRowTapped(ii, cell)));
                }
            }
            Visit(controller.FooterElement, depth);
        }

        private static Func<string> RowTap(ListView list, Cell cell, Action tap)
        {
            return () =>
            {
                if (!list.IsEnabled || !cell.IsEnabled) return "?? disabled";
                tap();
                return null;
            };
        }

        private void VisitCell(Cell cell, int depth, Func<string> tap)
        {
            switch (cell)
            {
                case ViewCell viewCell: Visit(viewCell.View, depth); break;
                case SwitchCell switchCell:
                    Emit(Clean(switchCell.Text) + " [" + (switchCell.On ? "on" : "off") + "]", depth, TargetKind.Toggle, Clean(switchCell.Text), switchCell, null);
                    break;
                case EntryCell entryCell:
                    string name = FirstNonEmpty(Clean(entryCell.Label), Clean(entryCell.Placeholder), "entry");
                    Emit("[" + name + ": " + Clean(entryCell.Text) + "]", depth, TargetKind.Field, name, entryCell, null, Clean(entryCell.Placeholder));
                    break;
                case TextCell textCell:
                    if (textCell is ImageCell imageCell && imageCell.ImageSource != null) Text("[image: " + Source(imageCell.ImageSource) + "]", cell, depth);
                    Text(Clean(textCell.Text), cell, depth);
                    Text(Clean(textCell.Detail), cell, depth + 1);
                    break;
            }
        }

        // ---- CollectionView / CarouselView: rows built here as the platform's adapter would ----

        private void VisitItemsView(ItemsView items, int depth)
        {
            var cache = caches.GetOrCreateValue(items);
            foreach (var slot in cache.Slots.Values) foreach (var row in slot) row.Used = false;
            var structured = items as StructuredItemsView;
            if (structured != null) Extra(items, cache, "header", structured.Header, structured.HeaderTemplate, depth);
            // Every item in ItemsSource gets a row built from its template and read on each pass,
            // because nothing here is off screen. A device's CollectionView builds rows only for
            // the items scrolled into view and recycles them as the list scrolls.
            var source = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            bool grouped = items is GroupableItemsView groupable && groupable.IsGrouped;
            var selectable = items as SelectableItemsView;
            if (source.Count == 0) Extra(items, cache, "empty", items.EmptyView, items.EmptyViewTemplate, depth);
            foreach (var entry in source)
            {
                if (grouped)
                {
                    var groupView = (GroupableItemsView)items;
                    if (groupView.GroupHeaderTemplate != null) Visit(RowView(items, cache, "groupheader", entry, groupView.GroupHeaderTemplate), depth);
                    foreach (var item in (entry as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        VisitRow(RowView(items, cache, "rows", item, items.ItemTemplate), depth + 1, SelectTap(selectable, item));
                    }
                    if (groupView.GroupFooterTemplate != null) Visit(RowView(items, cache, "groupfooter", entry, groupView.GroupFooterTemplate), depth);
                }
                else
                {
                    VisitRow(RowView(items, cache, "rows", entry, items.ItemTemplate), depth, SelectTap(selectable, entry));
                }
            }
            if (structured != null) Extra(items, cache, "footer", structured.Footer, structured.FooterTemplate, depth);
            foreach (var slot in cache.Slots.Values)
            {
                foreach (var row in slot.Where(r => !r.Used).ToList())
                {
                    items.RemoveLogicalChild(row.View);
                    slot.Remove(row);
                }
            }
        }

        /// <summary>Header, footer or empty view: a view, a string, or data shown through its template.</summary>
        private void Extra(ItemsView items, RowCache cache, string slot, object value, DataTemplate template, int depth)
        {
            if (value == null && template == null) return;
            if (template != null) { Visit(RowView(items, cache, slot, value, template), depth); return; }
            if (value is View view)
            {
                if (view.Parent == null) items.AddLogicalChild(view);
                Visit(view, depth);
                return;
            }
            Text(Clean(value.ToString()), items, depth);
        }

        private static Func<string> SelectTap(SelectableItemsView view, object item)
        {
            if (view == null || view.SelectionMode == SelectionMode.None) return null;
            return () =>
            {
                if (!view.IsEnabled) return "?? disabled";
                if (view.SelectionMode == SelectionMode.Single) view.SelectedItem = item;
                else if (view.SelectedItems.Contains(item)) view.SelectedItems.Remove(item);
                else view.SelectedItems.Add(item);
                return null;
            };
        }

        private View RowView(ItemsView items, RowCache cache, string slot, object item, DataTemplate template)
        {
            if (!cache.Slots.TryGetValue(slot, out var rows)) cache.Slots[slot] = rows = new List<Row>();
            var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : template;
            var row = rows.FirstOrDefault(r => !r.Used && SameTemplate(r.Template, chosen) && Same(r.Item, item));
            if (row == null)
            {
                View view;
                if (chosen == null) view = new Label { Text = item?.ToString() };
                else
                {
                    try
                    {
                        object content = chosen.CreateContent();
                        view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
                    }
                    catch (Exception ex)
                    {
                        // On a device the app would crash here; the phone reports it once and shows the row as broken.
                        failed?.Invoke(ex);
                        view = new Label { Text = "!! the row template failed: " + ex.GetType().Name + ": " + ex.Message };
                    }
                }
                view.BindingContext = item;
                items.AddLogicalChild(view);
                row = new Row { Item = item, Template = chosen, View = view };
                rows.Add(row);
                Created = true;
            }
            row.Used = true;
            return row.View;
        }

        /// <summary>The same template, or one made the same way (a selector may hand out a new one each time).</summary>
        private static bool SameTemplate(DataTemplate a, DataTemplate b)
        {
            if (a == b) return true;
            if (a == null || b == null || a.GetType() != b.GetType()) return false;
            var loadA = LoadTemplate.GetValue(a) as Delegate;
            var loadB = LoadTemplate.GetValue(b) as Delegate;
            return loadA != null && loadB != null && loadA.Method == loadB.Method;
        }

        private static bool Same(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            return a != null && (a.GetType().IsValueType || a is string) && a.Equals(b);
        }

        /// <summary>One list row: its first line is marked "- ", tapping anything in it selects the row
        /// unless something inside handles the tap itself.</summary>
        private void VisitRow(object row, int depth, Func<string> tap)
        {
            bool savedStart = rowStart;
            int savedDepth = rowDepth;
            bool savedIndented = indented;
            rowStart = true;
            rowDepth = depth;
            indented = false;
            if (tap != null)
            {
                handlers.Add(tap);
                rowHandlers.Add(tap);
            }
            try
            {
                if (row is Cell cell) VisitCell(cell, depth + 1, tap);
                else Visit(row as Element, depth + 1);
            }
            finally
            {
                if (tap != null)
                {
                    handlers.RemoveAt(handlers.Count - 1);
                    rowHandlers.Remove(tap);
                }
                rowStart = savedStart && rowStart;
                rowDepth = savedDepth;
                indented = savedIndented;
            }
        }

        // ---- lines and targets ----

        private void Text(string text, Element element, int depth)
        {
            if (string.IsNullOrEmpty(text))
            {
                // An icon-font glyph is shown only when it is a button of its own (a tap gesture, not a list row).
                if (handlers.Count == 0 || rowHandlers.Contains(handlers[handlers.Count - 1])) return;
                text = "(icon" + GlyphCode(element) + ")";
            }
            Emit(text, depth, TargetKind.Tap, text, element, handlers.Count > 0 ? handlers[handlers.Count - 1] : null);
            if (!text.StartsWith("(icon")) lastText = text;
        }

        /// <summary>" f019" for a label showing icon-font glyph U+F019, so icons can be told apart.</summary>
        private static string GlyphCode(Element element)
        {
            return GlyphCode(element is Label label ? (label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(x => x.Text)) : label.Text)
                : element is Image image && image.Source is FontImageSource font ? font.Glyph : null);
        }

        private static string GlyphCode(string raw)
        {
            char glyph = (raw ?? "").FirstOrDefault(c => c >= '\uE000' && c <= '\uF8FF');
            return glyph == '\0' ? "" : " " + ((int)glyph).ToString("x4");
        }

        private void Field(InputView input, string placeholder, string value, bool password, int depth)
        {
            string label = SiblingText(input, true) ?? lastText;
            string name = FirstNonEmpty(Clean(placeholder), label, "entry");
            string shown = password ? new string('*', (value ?? "").Length) : Clean(value);
            Emit("[" + name + ": " + shown + "]", depth, TargetKind.Field, Clean(placeholder), input, null, label);
        }

        private void Emit(string text, int depth, TargetKind kind, string name, Element element, Func<string> act, string label = null)
        {
            string line;
            if (rowStart) { line = Indent(rowDepth) + "- " + text; rowStart = false; }
            else line = Indent(depth) + text;
            model.Lines.Add(line);
            if (kind != TargetKind.Tap || act != null || !string.IsNullOrEmpty(name)) AddTarget(kind, name, element, act, label);
        }

        private void AddTarget(TargetKind kind, string name, Element element, Func<string> act, string label = null)
        {
            model.Targets.Add(new Target { Kind = kind, Name = name ?? "", Label = label, Element = element, Act = act, Layer = layer });
        }

        private static Func<string> Click(VisualElement element, Action click)
        {
            return () =>
            {
                if (!element.IsEnabled) return "?? disabled";
                click();
                return null;
            };
        }

        // ---- text helpers ----

        private static string Indent(int depth) { return new string(' ', 2 * Math.Max(0, depth)); }

        public static string LabelText(Label label)
        {
            string text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            if (label.TextType == TextType.Html) return StripHtml(text);
            return Clean(text);
        }

        /// <summary>One line: whitespace runs become one space; icon-font glyphs (private use area) are dropped.</summary>
        public static string Clean(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            var sb = new StringBuilder(text.Length);
            bool space = false;
            foreach (char c in text)
            {
                if (c >= '\uE000' && c <= '\uF8FF') continue;
                if (char.IsWhiteSpace(c)) { space = sb.Length > 0; continue; }
                if (space) { sb.Append(' '); space = false; }
                sb.Append(c);
            }
            return sb.ToString();
        }

        public static string StripHtml(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>|</li>|</h\d>", " ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return Clean(WebUtility.HtmlDecode(text));
        }

        private static string Short(string text) { return text.Length <= 40 ? text : text.Substring(0, 40) + "..."; }

        private static string FirstNonEmpty(params string[] values) { return values.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v)); }

        public static string Source(ImageSource source)
        {
            switch (source)
            {
                case null: return "";
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case FontImageSource font: return "glyph" + (string.IsNullOrEmpty(font.Glyph) ? "" : " " + ((int)font.Glyph[0]).ToString("x4"));
                case StreamImageSource _: return "stream";
                default: return source.ToString();
            }
        }

        /// <summary>The text of the nearest visible sibling before (or after) the element: the label a field,
        /// picker, switch or check box goes with.</summary>
        private static string SiblingText(Element element, bool before)
        {
            for (Element child = element; child?.Parent != null; child = child.Parent)
            {
                if (!(child.Parent is Layout parent)) return null;
                var siblings = ((IElementController)parent).LogicalChildren.ToList();
                int index = siblings.IndexOf(child);
                var range = before ? siblings.Take(index).Reverse() : siblings.Skip(index + 1);
                foreach (var sibling in range)
                {
                    string text = FirstText(sibling);
                    if (!string.IsNullOrEmpty(text)) return text;
                }
                if (siblings.Count > 1) return null;
            }
            return null;
        }

        private static string FirstText(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible) return null;
            if (element is Label label) return LabelText(label);
            if (element is InputView || element is Button) return null;
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                string text = FirstText(child);
                if (!string.IsNullOrEmpty(text)) return text;
            }
            return null;
        }
    }
}
