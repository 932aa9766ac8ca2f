// Stand-in for MahApps.Metro's ThemeManager, AppTheme and Accent (the real package is not served here): only what VK Songs uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace MahApps.Metro
{
    /// <summary>A base theme (light/dark): WhiteColorBrush, BlackColorBrush, WindowBackgroundBrush, TextBrush.</summary>
    public class AppTheme
    {
        public string Name { get; internal set; }
        public ResourceDictionary Resources { get; internal set; }
    }

    /// <summary>An accent colour: AccentColorBrush.</summary>
    public class Accent
    {
        public string Name { get; internal set; }
        public ResourceDictionary Resources { get; internal set; }
    }

    /// <summary>Swaps theme and accent dictionaries in Application.Resources.MergedDictionaries.</summary>
    public static class ThemeManager
    {
        private static readonly List<AppTheme> themes = new List<AppTheme>
        {
            MakeTheme("BaseLight", Colors.White, Colors.Black),
            // As in MahApps, the dark theme swaps the roles: "white" is the background, "black" the foreground.
            MakeTheme("BaseDark", Color.FromRgb(0x25, 0x25, 0x25), Colors.White),
        };

        private static readonly List<Accent> accents = new[]
        {
            ("Red", 0xE51400), ("Green", 0x60A917), ("Blue", 0x119EDA), ("Purple", 0x6459DF),
            ("Orange", 0xFA6800), ("Lime", 0xA4C400), ("Emerald", 0x008A00), ("Teal", 0x00ABA9),
            ("Cyan", 0x1BA1E2), ("Cobalt", 0x0050EF), ("Indigo", 0x6A00FF), ("Violet", 0xAA00FF),
            ("Pink", 0xF472D0), ("Magenta", 0xD80073), ("Crimson", 0xA20025), ("Amber", 0xF0A30A),
            ("Yellow", 0xE3C800), ("Brown", 0x825A2C), ("Olive", 0x6D8764), ("Steel", 0x647687),
            ("Mauve", 0x76608A), ("Taupe", 0x87794E), ("Sienna", 0xA0522D),
        }.Select(a => MakeAccent(a.Item1, a.Item2)).ToList();

        public static IEnumerable<AppTheme> AppThemes => themes;

        public static IEnumerable<Accent> Accents => accents;

        public static Accent GetAccent(string name) =>
            accents.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));

        public static AppTheme GetAppTheme(string name) =>
            themes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>The theme and accent currently merged into the application (BaseLight/Blue if none).</summary>
        public static Tuple<AppTheme, Accent> DetectAppStyle(Application app)
        {
            AppTheme theme = null;
            Accent accent = null;
            if (app != null)
            {
                foreach (var dictionary in app.Resources.MergedDictionaries)
                {
                    theme = themes.FirstOrDefault(t => t.Resources == dictionary) ?? theme;
                    accent = accents.FirstOrDefault(a => a.Resources == dictionary) ?? accent;
                }
            }
            return Tuple.Create(theme ?? themes[0], accent ?? GetAccent("Blue"));
        }

        /// <summary>Merges the given accent and theme into the application; a null argument keeps the current one.</summary>
        public static void ChangeAppStyle(Application app, Accent accent, AppTheme theme)
        {
            if (app == null)
                return;

            var current = DetectAppStyle(app);
            theme = theme ?? current.Item1;
            accent = accent ?? current.Item2;

            var merged = app.Resources.MergedDictionaries;
            foreach (var old in merged.Where(d => themes.Any(t => t.Resources == d) || accents.Any(a => a.Resources == d)).ToList())
                merged.Remove(old);
            merged.Add(theme.Resources);
            merged.Add(accent.Resources);
        }

        public static void ChangeAppTheme(Application app, string themeName)
        {
            ChangeAppStyle(app, null, GetAppTheme(themeName));
        }

        private static AppTheme MakeTheme(string name, Color white, Color black)
        {
            // Each theme here defines only these four brushes, and each accent only
            // AccentColorBrush; MahApps' theme and accent dictionaries define many more keys, so a
            // resource the program looks up by any other key is not found in this stub.
            var resources = new ResourceDictionary
            {
                ["WhiteColorBrush"] = Frozen(white),
                ["BlackColorBrush"] = Frozen(black),
                ["WindowBackgroundBrush"] = Frozen(white),
                ["TextBrush"] = Frozen(black),
            };
            return new AppTheme { Name = name, Resources = resources };
        }

        private static Accent MakeAccent(string name, int rgb)
        {
            var color = Color.FromRgb((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
            return new Accent { Name = name, Resources = new ResourceDictionary { ["AccentColorBrush"] = Frozen(color) } };
        }

        private static SolidColorBrush Frozen(Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
