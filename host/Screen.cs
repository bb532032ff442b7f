/*
 * Treats the console as the device screen. Current finds the visible page, Print renders its
 * visible element tree as indented text followed by any open stub dialogs, and Run parses one
 * typed command. Views are named by AutomationId or by the page field holding them, and Find tries
 * that field, x:Name and AutomationId first. After those it falls back to a button's text or a
 * view's type name. Tap imitates a touch.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;

namespace BrariNor.Host
{
    /// <summary>
    /// The phone's screen and touch: prints the page on top and carries out the typed touch commands.
    /// </summary>
    public static class Screen
    {
        public static Page Current(Application app)
        {
            Page page = app.MainPage;
            // A NavigationPage nested inside another is followed again, so the loop ends at the
            // innermost page; a navigation page with no current page is returned itself.
            while (page is NavigationPage navigation && navigation.CurrentPage != null)
                page = navigation.CurrentPage;
            return page;
        }

        public static string Print(Application app)
        {
            var page = Current(app);
            var text = new StringBuilder();
            text.AppendLine($"== {page?.GetType().Name} {page?.Title}");
            if (page is ContentPage content && content.Content != null)
                Print(content.Content, 1, text);
            foreach (var dialog in PlatformStub.OpenDialogs)
                text.AppendLine($"  {dialog}");
            return text.ToString();
        }

        static void Print(Element element, int depth, StringBuilder text)
        {
            // A hidden element is skipped together with all of its children.
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var name = NameOf(element);
            var line = Describe(element);
            // An element with neither a name nor a description, such as a layout, prints no line,
            // but its children still print one level deeper.
            if (name != null || line != null)
                text.AppendLine($"{new string(' ', depth * 2)}{element.GetType().Name}{(name != null ? " #" + name : "")}{(line != null ? ": " + line : "")}");
            foreach (var child in ((IElementController)element).LogicalChildren)
                Print(child, depth + 1, text);
        }

        static string Describe(Element element)
        {
            switch (element)
            {
                case Label label: return label.Text;
                case Button button: return $"[{button.Text}]{(button.IsEnabled ? "" : " (disabled)")}";
                // A password entry with text prints one asterisk per character; an empty one
                // prints its quoted text and placeholder like a plain entry.
                case Entry entry: return entry.IsPassword && !string.IsNullOrEmpty(entry.Text)
                        ? new string('*', entry.Text.Length) : $"'{entry.Text}' ({entry.Placeholder})";
                case WebView web: return (web.Source as UrlWebViewSource)?.Url;
                default: return null;
            }
        }

        static string NameOf(Element element)
        {
            if (!string.IsNullOrEmpty(element.AutomationId))
                return element.AutomationId;
            // Searches only the nearest enclosing page, returning the name of its first non-public
            // instance field that refers to this very element.
            for (var parent = element.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is Page page)
                {
                    foreach (var field in page.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                        if (ReferenceEquals(field.GetValue(page), element))
                            return field.Name;
                    return null;
                }
            }
            return null;
        }

        public static Element Find(Application app, string name)
        {
            var page = Current(app);
            if (page == null)
                return null;
            // A non-public page field with exactly this name is tried first, matching the names
            // that Print shows.
            var field = page.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field?.GetValue(page) as Element
                ?? page.FindByName<Element>(name)
                ?? page.LogicalDescendants().FirstOrDefault(e => e.AutomationId == name)
                // Unnamed views inside a control: the last one shown (popups lie on top) whose text, or whose kind, is the name.
                ?? page.LogicalDescendants().LastOrDefault(e => IsShown(e) && ((e as Button)?.Text == name || e.GetType().Name == name));
        }

        static bool IsShown(Element element)
        {
            for (; element != null; element = element.Parent)
                if (element is VisualElement visual && !visual.IsVisible)
                    return false;
            return true;
        }

        /// <summary>
        /// Yields each child before its own descendants, in child order, so LastOrDefault in Find
        /// picks the match that comes latest in the tree.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Element> LogicalDescendants(this Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var grandChild in child.LogicalDescendants())
                    yield return grandChild;
            }
        }

        /// <summary>Carries out one touch command; returns what to print, or null to print the screen.</summary>
        public static async Task<string> Run(Application app, string line)
        {
            // At most three words are taken, so the third keeps its spaces: "type user John Smith"
            // gives "type", "user" and "John Smith".
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return null;
            switch (words[0])
            {
                case "show":
                    return Print(app);
                case "type" when words.Length >= 2:
                    if (Find(app, words[1]) is InputView input)
                    {
                        // Focus is set first, then the text, then focus is cleared, so handlers
                        // that watch focus changes run around the edit. With no third word the
                        // text is cleared.
                        input.Focus();
                        ((IVisualElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                        input.Text = words.Length > 2 ? words[2] : string.Empty;
                        ((IVisualElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                        return null;
                    }
                    return $"no input named {words[1]}";
                case "tap" when words.Length >= 2:
                    var target = Find(app, words[1]);
                    if (target == null)
                        return $"nothing named {words[1]}";
                    await Tap(target);
                    return null;
                case "choose" when words.Length >= 2:
                    // Substring(7) drops the leading "choose " and passes the rest whole: "choose
                    // Not now" passes "Not now".
                    return PlatformStub.Choose(line.Trim().Substring(7)) ? null : "no dialog is open";
                case "back":
                    var top = Current(app);
                    // The page gets the first chance to handle back; only when it does not, and it
                    // is not the stack's root, is it popped.
                    if (top != null && !top.SendBackButtonPressed() && top.Navigation.NavigationStack.Count > 1)
                        await top.Navigation.PopAsync();
                    return null;
                default:
                    return "commands: show | type NAME TEXT | tap NAME | choose TEXT | back | quit (NAME: a view's name, a button's text or a view's kind)";
            }
        }

        /// <summary>Sends a tap as a finger would: a button's click, else the view's tap gestures.</summary>
        public static Task Tap(Element target)
        {
            // A button is clicked through its controller. Any other view has each of its tap
            // recognizers fired once, and an element that is neither does nothing.
            if (target is Button button)
            {
                ((IButtonController)button).SendClicked();
                return Task.CompletedTask;
            }
            if (target is View view)
            {
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    tap.SendTapped(view);
            }
            return Task.CompletedTask;
        }
    }
}
