// Stand-in for MahApps.Metro's MetroWindow (the real package is not served here): only what VK Songs uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MahApps.Metro.Controls.Dialogs;

namespace MahApps.Metro.Controls
{
    /// <summary>A Window whose template layers its Flyouts over its (unchanged) Content.</summary>
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty FlyoutsProperty =
            DependencyProperty.Register(nameof(Flyouts), typeof(FlyoutsControl), typeof(MetroWindow), new PropertyMetadata(null));

        private static readonly ControlTemplate WindowTemplate = BuildTemplate();

        public MetroWindow()
        {
            MetroDialogOptions = new MetroDialogSettings();
            Template = WindowTemplate;
            // Follow the theme chosen through ThemeManager; values set in XAML still win.
            SetResourceReference(BackgroundProperty, "WindowBackgroundBrush");
            SetResourceReference(ForegroundProperty, "TextBrush");
        }

        public FlyoutsControl Flyouts
        {
            get { return (FlyoutsControl)GetValue(FlyoutsProperty); }
            set { SetValue(FlyoutsProperty, value); }
        }

        /// <summary>The window's dialog settings (VK Songs always hands its dialogs their own).</summary>
        public MetroDialogSettings MetroDialogOptions { get; set; }

        // Border > AdornerDecorator > Grid { ContentPresenter(Content), ContentPresenter(Flyouts) on top }.
        private static ControlTemplate BuildTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));

            var adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            var grid = new FrameworkElementFactory(typeof(Grid));

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            content.SetValue(ContentPresenter.ContentTemplateProperty, new TemplateBindingExtension(ContentTemplateProperty));
            content.SetValue(ContentPresenter.ContentTemplateSelectorProperty, new TemplateBindingExtension(ContentTemplateSelectorProperty));

            var flyouts = new FrameworkElementFactory(typeof(ContentPresenter));
            flyouts.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(FlyoutsProperty));

            grid.AppendChild(content);
            grid.AppendChild(flyouts);
            adorner.AppendChild(grid);
            border.AppendChild(adorner);

            var template = new ControlTemplate(typeof(MetroWindow)) { VisualTree = border };
            template.Seal();
            return template;
        }
    }
}
