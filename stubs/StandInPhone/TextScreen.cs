// Stand-in for the phone's screen: prints the page on top as numbered lines of what is visible and
// takes the user's commands (tap N, type N text, tab N, back, quit, or a dialog's button text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Xamarin.Forms;

namespace StandInPhone
{
    public class TextScreen
    {
        private readonly List<Element> _items = new List<Element>();
        private readonly List<Page> _tabs = new List<Page>();
        private readonly ConditionalWeakTable<object, Dictionary<object, Element>> _cells = new ConditionalWeakTable<object, Dictionary<object, Element>>();
        private int _shown;

        /// <summary>The screen as lines: device messages, dialogs, tabs and the numbered elements of the page on top.</summary>
        public List<string> Render() => Phone.Invoke(() =>
        {
            _items.Clear();
            _tabs.Clear();
            var lines = Phone.Shown.Skip(_shown).ToList();
            _shown = Phone.Shown.Count;
            if (Phone.Busy != null)
            {
                lines.Add($"(busy: {Phone.Busy})");
            }
            foreach (var dialog in Phone.Dialogs)
            {
                lines.Add($"** {dialog.Title} {dialog.Message} ** answer: {string.Join(" | ", dialog.Buttons)}".Replace("\r", "").Replace("\n", " "));
            }
            var main = Application.Current?.MainPage;
            if (main != null)
            {
                RenderPage(main.Navigation.ModalStack.LastOrDefault() ?? main, lines, 0);
            }
            return lines;
        });

        /// <summary>Carries out one command; returns an error text, or null when done.</summary>
        public string Execute(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 3);
            var verb = parts[0].ToLowerInvariant();
            if (Phone.Dialogs.Length > 0)
            {
                return Phone.Answer(command.Trim()) ? null : $"answer the dialog with one of: {string.Join(", ", Phone.Dialogs[0].Buttons)}";
            }
            if (verb == "back")
            {
                Phone.Invoke(() => Back());
                return null;
            }
            if (parts.Length < 2 || !int.TryParse(parts[1], out var n))
            {
                return "commands: tap N, type N text, tab N, back, quit";
            }
            return Phone.Invoke(() =>
            {
                if (verb == "tab")
                {
                    if (n < 1 || n > _tabs.Count) return "no such tab";
                    ((TabbedPage)_tabs[n - 1].Parent).CurrentPage = _tabs[n - 1];
                    return null;
                }
                if (n < 1 || n > _items.Count) return "no such element";
                var element = _items[n - 1];
                if (verb == "tap") return Tap(element);
                if (verb == "type") return Type(element, parts.Length > 2 ? parts[2] : "");
                return "commands: tap N, type N text, tab N, back, quit";
            });
        }

        /// <summary>Hands the screen to the user until quit or the end of the input.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            var last = "";
            var timer = new Timer(_ =>
            {
                var text = string.Join(Environment.NewLine, Render());
                if (text != last)
                {
                    last = text;
                    lock (output) output.WriteLine($"{Environment.NewLine}{text}{Environment.NewLine}> ");
                }
            }, null, 300, 500);
            for (var line = input.ReadLine(); line != null && line.Trim() != "quit"; line = input.ReadLine())
            {
                if (line.Trim().Length == 0)
                {
                    last = "";
                    continue;
                }
                var error = Execute(line);
                if (error != null)
                {
                    lock (output) output.WriteLine(error);
                }
            }
            timer.Dispose();
        }

        private void RenderPage(Page page, List<string> lines, int depth)
        {
            Phone.Enable(page);
            switch (page)
            {
                case NavigationPage navigation:
                    RenderTitleView(navigation.CurrentPage, lines);
                    RenderPage(navigation.CurrentPage, lines, depth);
                    break;
                case TabbedPage tabbed:
                    lines.Add("tabs: " + string.Join("  ", tabbed.Children.Select(child =>
                    {
                        _tabs.Add(child);
                        return $"[tab {_tabs.Count}{(child == tabbed.CurrentPage ? "*" : "")}] {child.Title}";
                    })));
                    if (tabbed.CurrentPage != null)
                    {
                        RenderTitleView(tabbed.CurrentPage, lines);
                        RenderPage(tabbed.CurrentPage, lines, depth + 1);
                    }
                    break;
                default:
                    Walk(page, lines);
                    break;
            }
        }

        private void RenderTitleView(Page page, List<string> lines)
        {
            if (page != null && NavigationPage.GetTitleView(page) is View titleView)
            {
                Walk(titleView, lines);
            }
        }

        private void Walk(Element element, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            var text = Describe(element);
            if (text != null)
            {
                _items.Add(element);
                lines.Add($"{_items.Count,3}. {text}");
            }
            switch (element)
            {
                case ListView list:
                    if (list.Header is View header) Walk(header, lines);
                    foreach (var cell in Items(list, list.ItemsSource, list.ItemTemplate))
                    {
                        Walk(cell is ViewCell viewCell ? viewCell.View : cell, lines);
                    }
                    break;
                case ItemsView items when !(element is Layout):
                    foreach (var view in Items(items, items.ItemsSource, items.ItemTemplate))
                    {
                        Walk(view, lines);
                    }
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                    {
                        Walk(child, lines);
                    }
                    break;
            }
        }

        /// <summary>The list's items made from its item template, kept per item so they keep their state.</summary>
        private IEnumerable<Element> Items(Element owner, IEnumerable source, DataTemplate template)
        {
            var made = _cells.GetOrCreateValue(owner);
            foreach (var item in (source ?? new object[0]).Cast<object>().ToList())
            {
                // Every item gets its own content, made once and kept while the owner lives,
                // instead of cells being made as rows scroll into view and, with recycling,
                // reused.
                if (!made.TryGetValue(item, out var content))
                {
                    var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : template;
                    content = chosen?.CreateContent() as Element ?? new Label { Text = item.ToString() };
                    content.BindingContext = item;
                    content.Parent = owner;
                    made[item] = content;
                }
                yield return content;
            }
        }

        private static string Describe(Element element)
        {
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    return string.IsNullOrWhiteSpace(text) ? null : text.Replace("\r", "").Replace("\n", " / ");
                case Entry entry:
                    return $"[entry {entry.Placeholder}] {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text)}";
                case Button button:
                    return $"[button{(button.IsEnabled ? "" : ", disabled")}] {button.Text}";
                case Switch toggle:
                    return $"[switch {(toggle.IsToggled ? "on" : "off")}{(toggle.IsEnabled ? "" : ", disabled")}]";
                case CheckBox check:
                    return $"[{(check.IsChecked ? "x" : " ")}] {check.GetType().GetProperty("Text")?.GetValue(check)}".TrimEnd();
                case DatePicker date:
                    return $"[date] {date.Date:MM/dd/yyyy}";
                case ProgressBar progress:
                    return $"[progress {progress.Progress:P0}]";
                case ActivityIndicator busy:
                    return busy.IsRunning ? "(working...)" : null;
                case Image image:
                    switch (image.Source)
                    {
                        case FileImageSource file: return $"[image {file.File}]";
                        case StreamImageSource _: return "[image]";
                        case UriImageSource uri: return $"[image {uri.Uri}]";
                        default: return null;
                    }
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && !((IElementController)view).LogicalChildren.Any():
                    return "[tap area]";
                default:
                    return null;
            }
        }

        private static string Tap(Element element)
        {
            switch (element)
            {
                case Button button:
                    if (!button.IsEnabled) return "that button is disabled";
                    // A touch presses, releases and clicks the button.
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    return null;
                case CheckBox check:
                    // The box flips even when disabled, unlike a platform, where a disabled check
                    // box takes no touch.
                    check.IsChecked = !check.IsChecked;
                    return null;
                case Switch toggle:
                    if (!toggle.IsEnabled) return "that switch is disabled";
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
            }
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    // One tap fires every tap recognizer on the view, whatever its
                    // NumberOfTapsRequired, while a platform fires a recognizer only after that
                    // many taps.
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        tap.SendTapped(view);
                    }
                    return null;
                }
                if (e.Parent is ListView list && list.ItemsSource != null)
                {
                    var index = list.ItemsSource.Cast<object>().ToList().IndexOf(e.BindingContext);
                    list.NotifyRowTapped(index, e as Cell ?? e.Parent as Cell);
                    return null;
                }
            }
            return "nothing happens";
        }

        private static string Type(Element element, string text)
        {
            switch (element)
            {
                case Entry entry:
                    // Typed a key at a time, as the keyboard does, up to the entry's length limit.
                    entry.Text = "";
                    foreach (var key in text)
                    {
                        if (entry.Text.Length < entry.MaxLength)
                        {
                            entry.Text += key;
                        }
                    }
                    // Completed is raised after every typed line, as if the user also pressed the
                    // return key; on a platform it comes only from that key.
                    entry.SendCompleted();
                    return null;
                case DatePicker date when DateTime.TryParse(text, out var value):
                    date.Date = value;
                    return null;
                default:
                    return "that element takes no text";
            }
        }

        private static void Back()
        {
            // OnBackButtonPressed is never asked, unlike the Android back button, which lets the
            // page on top handle or cancel the step back.
            var navigation = Application.Current.MainPage.Navigation;
            if (navigation.ModalStack.Count > 0)
            {
                navigation.PopModalAsync();
                return;
            }
            Page page = Application.Current.MainPage;
            while (page is NavigationPage || page is TabbedPage)
            {
                if (page is NavigationPage nav && nav.Navigation.NavigationStack.Count > 1 && !(nav.CurrentPage is TabbedPage))
                {
                    nav.PopAsync();
                    return;
                }
                page = page is NavigationPage n ? n.CurrentPage : ((TabbedPage)page).CurrentPage;
            }
        }
    }
}
