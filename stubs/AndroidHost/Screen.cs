// The device's screen and finger: `show` lists the page in view (and the open menu, layer or alert) with numbers;
// the other commands act on those elements through Xamarin.Forms itself (SendClicked, gesture commands, Text, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Activity = Android.App.Activity;
using Android.Content;
using Android.OS;
using CoreWSM;
using Plugin.LocalNotification;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public class Screen
    {
        const string Usage = "commands: show | tap N | type N TEXT | pick N VALUE | toggle N | menu | back | answer TEXT | notifications | open N | wait SECONDS | quit";
        readonly Activity Activity;
        readonly List<object> Numbered = new List<object>();
        readonly ConditionalWeakTable<Picker, PickerRenderer> Picker_Renderers = new ConditionalWeakTable<Picker, PickerRenderer>();
        static readonly MethodInfo Send_Tapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        public Screen(Activity activity) { Activity = activity; }

        public string Run(string line)
        {
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string result;
            try { result = Execute(parts); }
            catch (Exception ex) { result = "failed: " + ex.Message; }
            Settle();
            return result;
        }

        void Settle()
        {
            for (int i = 0; i < 3; i++)
            {
                Looper.MainLooper.RunUntilIdle();
                Platform.Update();
            }
        }

        string Execute(string[] p)
        {
            int n = 0;
            bool numbered = p.Length > 1 && int.TryParse(p[1], out n);
            switch (p[0])
            {
                case "show": return Show();
                case "tap" when numbered: return Tap(Element_At(n));
                case "type" when numbered && p.Length == 3: return Type(Element_At(n), p[2]);
                case "pick" when numbered && p.Length == 3: return Pick(Element_At(n), p[2]);
                // Flips the switch even when it is disabled, which a finger on a device could not
                // do.
                case "toggle" when numbered && Element_At(n) is Switch s: s.IsToggled = !s.IsToggled; return "switched " + (s.IsToggled ? "on" : "off");
                case "menu" when Application.Current.MainPage is FlyoutPage flyout: flyout.IsPresented = true; return "menu opened";
                case "menu": return "this page has no menu";
                case "back": Activity.OnBackPressed(); return Activity.IsFinishing ? "the app closed" : "back";
                case "answer" when p.Length > 1: return Answer(string.Join(" ", p.Skip(1)));
                case "notifications": return Notifications();
                case "open" when numbered: return Open(n);
                case "wait" when numbered: Looper.MainLooper.RunFor(TimeSpan.FromSeconds(n)); return "waited " + n + " s";
                default: return Usage;
            }
        }

        object Element_At(int n)
        {
            Show(); // the numbers of the screen as it is now
            if (n < 1 || n > Numbered.Count) throw new ArgumentException("no such element " + n + " (see show)");
            return Numbered[n - 1];
        }

        // ---- show ----

        string Show()
        {
            Numbered.Clear();
            var text = new StringBuilder();
            Page page = Platform.Current_Page();
            if (page == null) return "(the screen is empty)";
            text.AppendLine("== " + page.Title + " ==");
            var alert = Platform.Alerts.FirstOrDefault(a => !a.Result.Task.IsCompleted);
            var layer = CoreViewmodel.CoreLayerNavigation_Instance.Open_Layers.LastOrDefault();
            if (alert != null)
            {
                text.AppendLine("-- alert: " + alert.Title);
                text.AppendLine(alert.Message);
                text.AppendLine("   answer: " + string.Join(" | ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null)));
                return text.ToString().TrimEnd();
            }
            if (Application.Current.MainPage is FlyoutPage flyout && flyout.IsPresented)
            {
                text.AppendLine("-- menu");
                Walk(flyout.Flyout, text, 1);
                return text.ToString().TrimEnd();
            }
            if (layer != null)
            {
                text.AppendLine("-- layer");
                Walk(layer, text, 1);
                return text.ToString().TrimEnd();
            }
            foreach (ToolbarItem item in page.ToolbarItems) Line(text, 0, item, "(toolbar) " + item.Text);
            Walk(page, text, 0);
            return text.ToString().TrimEnd();
        }

        void Line(StringBuilder text, int depth, object element, string description)
        {
            Numbered.Add(element);
            text.Append(new string(' ', depth * 2)).Append('[').Append(Numbered.Count).Append("] ").AppendLine(description);
        }

        static bool Tappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        void Walk(Element element, StringBuilder text, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            switch (element)
            {
                case Label label:
                    string words = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrEmpty(words)) Line(text, depth, label, (Tappable(label) ? "(tap) " : "") + words.Replace("\n", " / "));
                    return;
                case Button button: Line(text, depth, button, "(button) " + button.Text + (button.IsEnabled ? "" : " (disabled)")); return;
                case Entry entry: Line(text, depth, entry, "(entry) " + (string.IsNullOrEmpty(entry.Text) ? "<" + entry.Placeholder + ">" : entry.Text)); return;
                case Editor editor: Line(text, depth, editor, "(editor) " + editor.Text); return;
                case Switch toggle: Line(text, depth, toggle, "(switch) " + (toggle.IsToggled ? "on" : "off")); return;
                case Picker picker: Line(text, depth, picker, "(picker) " + picker.Title + ": " + Picker_Text(picker) + End_Icon(picker)); return;
                case DatePicker date: Line(text, depth, date, "(date) " + date.Date.ToString("yyyy-MM-dd")); return;
                case TimePicker time: Line(text, depth, time, "(time) " + time.Time.ToString(@"hh\:mm")); return;
                case Slider slider: Line(text, depth, slider, "(slider) " + slider.Value.ToString(CultureInfo.InvariantCulture) + " of " + slider.Minimum + ".." + slider.Maximum); return;
                case ProgressBar bar: Line(text, depth, bar, "(progress) " + bar.Progress.ToString("0.00", CultureInfo.InvariantCulture)); return;
                case Image image: if (image.Source is FileImageSource file) Line(text, depth, image, "(picture) " + file.File); return;
            }
            if (element is View view && Tappable(view))
            {
                Line(text, depth, view, "(tap)" + (view.BackgroundColor == Color.Default ? "" : " " + view.BackgroundColor.ToHex()));
                depth++;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren.ToList()) Walk(child, text, depth);
        }

        string Picker_Text(Picker picker)
        {
            if (picker.SelectedIndex < 0) return "-";
            object item = picker.ItemsSource != null ? picker.ItemsSource[picker.SelectedIndex] : picker.Items[picker.SelectedIndex];
            return Display(picker, item);
        }

        static string Display(Picker picker, object item)
        {
            if (picker.ItemDisplayBinding is Binding binding && item != null)
            {
                var probe = new Label { BindingContext = item };
                probe.SetBinding(Label.TextProperty, new Binding(binding.Path));
                return probe.Text;
            }
            return item?.ToString();
        }

        /// <summary>The renderer registered for the picker draws the field; its end icon is shown.</summary>
        string End_Icon(Picker picker)
        {
            Type type = picker.GetType();
            while (type != null && !Platform.Renderers.ContainsKey(type)) type = type.BaseType;
            if (type == null) return "";
            PickerRenderer renderer = Picker_Renderers.GetValue(picker, p =>
            {
                var made = (PickerRenderer)Activator.CreateInstance(Platform.Renderers[type]);
                made.SetElement(p);
                return made;
            });
            var end = renderer.Control?.CompoundDrawablesRelative[2];
            return end == null ? "" : " [" + end.Name + "]";
        }

        // ---- touch ----

        string Tap(object element)
        {
            switch (element)
            {
                case Button button when !button.IsEnabled: return "disabled";
                case Button button: button.SendClicked(); return "tapped " + button.Text;
                case ToolbarItem item: ((IMenuItemController)item).Activate(); return "tapped " + item.Text;
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return "switched " + (toggle.IsToggled ? "on" : "off");
                case View view when Tappable(view):
                    // Every tap recognizer on the view fires once, whatever its
                    // NumberOfTapsRequired and whether the view is enabled; on a device a single
                    // tap fires only the recognizers that need one tap, and a disabled view fires
                    // none.
                    foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) Send_Tapped.Invoke(tap, new object[] { view });
                    return "tapped";
                case Picker picker: return "a picker: pick " + (Numbered.IndexOf(picker) + 1) + " VALUE (" + string.Join(" | ", Picker_Items(picker)) + ")";
                case Element inner when inner.Parent != null && !(inner.Parent is Page): return Tap(inner.Parent); // the touch reaches the view around it
                default: return "not tappable";
            }
        }

        IEnumerable<string> Picker_Items(Picker picker) =>
            picker.ItemsSource != null ? picker.ItemsSource.Cast<object>().Select(i => Display(picker, i)) : picker.Items;

        string Type(object element, string words)
        {
            switch (element)
            {
                // The whole text arrives in one assignment and Completed is raised at once, where
                // on a device the text changes key by key and Completed waits for the user to
                // finish; IsEnabled and IsReadOnly are not checked here.
                case Entry entry: entry.Text = words; entry.SendCompleted(); return "typed";
                case Editor editor: editor.Text = words; editor.SendCompleted(); return "typed";
                default: return "not a text field";
            }
        }

        string Pick(object element, string value)
        {
            switch (element)
            {
                case Picker picker:
                    int index = Picker_Items(picker).ToList().IndexOf(value);
                    if (index < 0) return "no such choice: " + string.Join(" | ", Picker_Items(picker));
                    // The selection is set directly, with no picker dialog opened, and a disabled
                    // picker changes too, which it would not on a device.
                    picker.SelectedIndex = index;
                    return "picked " + value;
                case DatePicker date: date.Date = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture); return "picked " + value;
                case TimePicker time: time.Time = TimeSpan.ParseExact(value, @"hh\:mm", CultureInfo.InvariantCulture); return "picked " + value;
                case Slider slider: slider.Value = double.Parse(value, CultureInfo.InvariantCulture); return "picked " + value;
                default: return "not a picker";
            }
        }

        string Answer(string button)
        {
            var alert = Platform.Alerts.FirstOrDefault(a => !a.Result.Task.IsCompleted);
            if (alert == null) return "no alert on screen";
            if (button == alert.Accept) alert.SetResult(true);
            else if (button == alert.Cancel || (alert.Accept == null && button != null)) alert.SetResult(false);
            else return "the alert's buttons: " + string.Join(" | ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null));
            return "answered " + button;
        }

        // ---- notifications ----

        string Notifications()
        {
            var list = LocalNotificationCenter.Current.GetPendingNotificationList();
            if (list.Count == 0) return "no notifications";
            return string.Join("\n", list.Select((r, i) => "[" + (i + 1) + "] " + r.Schedule?.NotifyTime?.ToString("yyyy-MM-dd HH:mm") + " " + r.Title + ": " + r.Description + " (" + r.Group + ")"));
        }

        /// <summary>Tapping a notification: Android delivers its intent to the SingleTask activity.</summary>
        string Open(int n)
        {
            var list = LocalNotificationCenter.Current.GetPendingNotificationList();
            if (n < 1 || n > list.Count) return "no such notification " + n;
            var intent = new Intent().PutExtra(LocalNotificationCenterAndroid.ReturnRequest, list[n - 1].NotificationId);
            Activity.PerformNewIntent(intent);
            return "opened notification " + n;
        }
    }
}
