// Stands in for the phone platform: the user's finger and keyboard. Each typed command is turned into what a
// touch, a keystroke or the back button would make the Android renderers do to the Xamarin.Forms elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace PhoneStandIn
{
    public sealed partial class Phone
    {
        /// <summary>The commands, one per line: tap, type, pick, toggle, enter, answer, back, menu, refresh, screen.</summary>
        public const string Help =
            "tap <text> | tap #<n> | type <field> = <text> | pick <field> = <item or yyyy-MM-dd> | toggle <label> | " +
            "enter <field> | answer <button> | back | menu | refresh | targets | screen | quit";

        /// <summary>Runs on the main thread; returns a message to print, or null.</summary>
        private string Run(string command)
        {
            if (command.Length == 0 || command == "screen" || command == "quit" || command == "exit" || command.StartsWith("#")) return null;
            if (command == "help") return Help;
            string verb = command.Split(' ')[0].ToLowerInvariant();
            string rest = command.Substring(verb.Length).Trim();
            var model = reader.Read(app);
            var top = model.Targets.Where(t => t.Layer == model.TopLayer).ToList();
            switch (verb)
            {
                case "tap": return Tap(top, rest);
                case "type": return Type(top, rest);
                case "pick": return Pick(top, rest);
                case "toggle": return Toggle(top, rest);
                case "enter": return Enter(top, rest);
                case "answer": return Answer(rest);
                case "back": return Back();
                case "menu": return Menu();
                case "refresh": return Refresh(model);
                case "targets": return string.Join("\n", top.Where(t => t.Act != null).Select((t, i) => "#" + (i + 1) + " " + t.Name));
                default: return "?? unknown command: " + command + "\n" + Help;
            }
        }

        private static string Tap(List<Target> top, string text)
        {
            bool byIndex = text.StartsWith("#");
            var target = byIndex ? null : Find(top.Where(t => t.Kind == TargetKind.Tap || t.Kind == TargetKind.Answer), text, preferActive: true);
            if (target == null && int.TryParse(byIndex ? text.Substring(1) : text, out int n))
            {
                var active = top.Where(t => t.Act != null).ToList();
                if (n >= 1 && n <= active.Count) target = active[n - 1];
            }
            if (target == null) return "?? not found: " + text;
            if (target.Act == null) return "?? not tappable: " + text;
            return target.Act();
        }

        private string Type(List<Target> top, string rest)
        {
            if (!Split(rest, out string field, out string value)) return "?? usage: type <field> = <text>";
            var prompt = dialogs.LastOrDefault(d => d.PromptValue != null);
            if (prompt != null && dialogs.Last() == prompt)
            {
                prompt.PromptValue = value;
                return null;
            }
            var target = Find(top.Where(t => t.Kind == TargetKind.Field), field);
            if (target == null) return "?? not found: " + field;
            var element = target.Element;
            if (element is VisualElement visual && !visual.IsEnabled) return "?? disabled: " + field;
            if (element is InputView input && input.IsReadOnly) return "?? read-only: " + field;
            // The chosen text property gets the whole value in one change and replaces what the
            // field held, so TextChanged fires once with the final text, whereas a real keyboard
            // inserts at the cursor and fires it on every key.
            BindableProperty property = element is Entry ? Entry.TextProperty : element is Editor ? Editor.TextProperty
                : element is SearchBar ? SearchBar.TextProperty : element is EntryCell ? EntryCell.TextProperty : null;
            if (property == null) return "?? not a text field: " + field;
            ((IElementController)element).SetValueFromRenderer(property, value);
            return null;
        }

        private static string Pick(List<Target> top, string rest)
        {
            if (!Split(rest, out string field, out string value)) return "?? usage: pick <field> = <item>";
            var target = Find(top.Where(t => t.Kind == TargetKind.Pick), field);
            if (target == null) return "?? not found: " + field;
            var controller = (IElementController)target.Element;
            if (target.Element is VisualElement visual && !visual.IsEnabled) return "?? disabled: " + field;
            switch (target.Element)
            {
                case Picker picker:
                    var items = picker.Items.Select(ScreenReader.Clean).ToList();
                    int index = BestIndex(items, value);
                    if (index < 0) return "?? no item '" + value + "' in " + field + ": " + string.Join(" | ", items);
                    controller.SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                    return null;
                case DatePicker date:
                    if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)) return "?? not a date (yyyy-MM-dd): " + value;
                    controller.SetValueFromRenderer(DatePicker.DateProperty, day);
                    return null;
                case TimePicker time:
                    if (!TimeSpan.TryParseExact(value, @"h\:mm", CultureInfo.InvariantCulture, out TimeSpan at)) return "?? not a time (HH:mm): " + value;
                    controller.SetValueFromRenderer(TimePicker.TimeProperty, at);
                    return null;
            }
            return "?? not a picker: " + field;
        }

        private static string Toggle(List<Target> top, string text)
        {
            var target = Find(top.Where(t => t.Kind == TargetKind.Toggle), text);
            if (target == null) return "?? not found: " + text;
            if (target.Element is VisualElement visual && !visual.IsEnabled) return "?? disabled: " + text;
            var controller = (IElementController)target.Element;
            switch (target.Element)
            {
                case Switch toggle: controller.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled); break;
                case CheckBox check: controller.SetValueFromRenderer(CheckBox.IsCheckedProperty, !check.IsChecked); break;
                case SwitchCell cell: controller.SetValueFromRenderer(SwitchCell.OnProperty, !cell.On); break;
            }
            return null;
        }

        /// <summary>The keyboard's return key in a field: Completed and ReturnCommand.</summary>
        private static string Enter(List<Target> top, string field)
        {
            var target = Find(top.Where(t => t.Kind == TargetKind.Field), field);
            if (target == null) return "?? not found: " + field;
            if (target.Element is Entry entry) ((IEntryController)entry).SendCompleted();
            else if (target.Element is Editor editor) ((IEditorController)editor).SendCompleted();
            else if (target.Element is SearchBar search) ((ISearchBarController)search).OnSearchButtonPressed();
            else if (target.Element is EntryCell cell) ((IEntryCellController)cell).SendCompleted();
            return null;
        }

        private string Answer(string button)
        {
            if (dialogs.Count == 0) return "?? no alert open";
            var dialog = dialogs[dialogs.Count - 1];
            int index = BestIndex(dialog.Buttons, button);
            if (index < 0) return "?? no button '" + button + "' in: " + string.Join(" | ", dialog.Buttons);
            dialog.Answer(dialog.Buttons[index]);
            return null;
        }

        /// <summary>The Android back button: closes an open dialog, else the top popup, else an open flyout menu, else
        /// goes to the modal page or main page, which hand it on (NavigationPage pops, pages may override).</summary>
        private string Back()
        {
            if (dialogs.Count > 0)
            {
                dialogs[dialogs.Count - 1].Dismiss();
                return null;
            }
            var popups = PopupPages().ToList();
            if (popups.Count > 0)
            {
                var popup = popups[popups.Count - 1];
                var own = popup.GetType().GetMethod("OnBackButtonPressed", BindingFlags.Instance | BindingFlags.NonPublic);
                bool handled = own != null && own.DeclaringType != typeof(Page) && own.DeclaringType.Name != "PopupPage" && popup.SendBackButtonPressed();
                if (!handled) PopupNavigation.Instance.PopAsync(true);
                return null;
            }
            var drawer = ScreenReader.VisiblePages(app, Enumerable.Empty<Page>()).OfType<FlyoutPage>().LastOrDefault(f => f.IsPresented);
            if (drawer != null)
            {
                ((IElementController)drawer).SetValueFromRenderer(FlyoutPage.IsPresentedProperty, false);
                return null;
            }
            var root = app?.MainPage;
            if (root == null) return null;
            var modals = root.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                var modal = modals[modals.Count - 1];
                if (!modal.SendBackButtonPressed()) root.Navigation.PopModalAsync();
                return null;
            }
            // When the main page does not take the back press, this method only returns a message,
            // whereas Android would leave the app for the home screen.
            if (!root.SendBackButtonPressed()) return "[home] the app went to the background";
            return null;
        }

        private string Menu()
        {
            var flyout = ScreenReader.VisiblePages(app, PopupPages()).OfType<FlyoutPage>().LastOrDefault();
            if (flyout == null) return "?? no menu on this screen";
            ((IElementController)flyout).SetValueFromRenderer(FlyoutPage.IsPresentedProperty, true);
            return null;
        }

        /// <summary>Pull to refresh on the first refreshable view of the top layer (a RefreshView or a ListView).</summary>
        private static string Refresh(ScreenModel model)
        {
            var view = model.Refreshers.Where(r => r.Layer == model.TopLayer).Select(r => r.View).FirstOrDefault();
            switch (view)
            {
                case RefreshView refresh: ((IElementController)refresh).SetValueFromRenderer(RefreshView.IsRefreshingProperty, true); return null;
                case ListView list: ((IListViewController)list).SendRefreshing(); return null;
                default: return "?? nothing to refresh on this screen";
            }
        }

        // ---- matching what the user typed with what is on the screen ----

        private static bool Split(string rest, out string field, out string value)
        {
            int eq = rest.IndexOf('=');
            field = eq < 0 ? rest : rest.Substring(0, eq).Trim();
            value = eq < 0 ? null : rest.Substring(eq + 1).Trim();
            return eq > 0;
        }

        private static string Norm(string text) { return ScreenReader.Clean(text).ToLowerInvariant(); }

        /// <summary>The first target (in screen order) whose name or label equals the text, else starts with it, else
        /// contains it (case and spacing ignored); when asked, targets that do something are searched first.</summary>
        private static Target Find(IEnumerable<Target> targets, string text, bool preferActive = false)
        {
            string wanted = Norm(text);
            if (wanted.Length == 0) return null;
            var list = targets.ToList();
            var tests = new Func<string, bool>[] { n => n == wanted, n => n.StartsWith(wanted), n => n.Contains(wanted) };
            var pools = preferActive ? new[] { list.Where(t => t.Act != null).ToList(), list } : new[] { list };
            foreach (var pool in pools)
            {
                foreach (var test in tests)
                {
                    var match = pool.FirstOrDefault(t => test(Norm(t.Name)) || (t.Label != null && test(Norm(t.Label))));
                    if (match != null) return match;
                }
            }
            return null;
        }

        private static int BestIndex(IList<string> items, string value)
        {
            string wanted = Norm(value);
            var normalized = items.Select(Norm).ToList();
            int index = normalized.IndexOf(wanted);
            if (index < 0) index = normalized.FindIndex(i => i.StartsWith(wanted));
            if (index < 0) index = normalized.FindIndex(i => i.Contains(wanted));
            return index;
        }
    }
}
