// Stand-in for MahApps.Metro's Flyout, FlyoutsControl and Position (the real package is not served here): only what VK Songs uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// MahApps also has Left, Top and Bottom; only Right exists here.
    /// </summary>
    public enum Position
    {
        Right
    }

    /// <summary>A panel docked to the right edge of the window, shown while IsOpen is true.</summary>
    public class Flyout : HeaderedContentControl
    {
        /// <summary>
        /// Opening and closing only switch Visibility in this stub, with none of the slide
        /// animation MahApps plays.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(Flyout),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((Flyout)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        private static readonly ControlTemplate FlyoutTemplate = BuildTemplate();
        private ButtonBase closeButton;

        public Flyout()
        {
            Template = FlyoutTemplate;
            Visibility = Visibility.Collapsed;
            BorderThickness = new Thickness(1);
            SetResourceReference(BackgroundProperty, "WindowBackgroundBrush");
            SetResourceReference(BorderBrushProperty, "AccentColorBrush");
            HorizontalAlignment = HorizontalAlignment.Right;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Position is stored but never read here: the flyout is always right-aligned by its
        /// constructor, whatever value is set.
        /// </summary>
        public Position Position { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (closeButton != null)
                closeButton.Click -= OnCloseClick;
            closeButton = GetTemplateChild("PART_Close") as ButtonBase;
            if (closeButton != null)
                closeButton.Click += OnCloseClick;
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }

        // Border > DockPanel { header row (header text, close button), content }.
        private static ControlTemplate BuildTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));

            var dock = new FrameworkElementFactory(typeof(DockPanel));

            var headerRow = new FrameworkElementFactory(typeof(DockPanel));
            headerRow.SetValue(DockPanel.DockProperty, Dock.Top);
            headerRow.SetValue(MarginProperty, new Thickness(10, 6, 6, 6));

            var close = new FrameworkElementFactory(typeof(Button));
            close.Name = "PART_Close";
            close.SetValue(DockPanel.DockProperty, Dock.Right);
            close.SetValue(ContentProperty, "\u00D7");
            close.SetValue(FontSizeProperty, 20.0);
            close.SetValue(PaddingProperty, new Thickness(8, 0, 8, 2));
            close.SetValue(BackgroundProperty, System.Windows.Media.Brushes.Transparent);
            close.SetValue(BorderThicknessProperty, new Thickness(0));
            close.SetValue(ForegroundProperty, new TemplateBindingExtension(ForegroundProperty));
            close.SetValue(FocusableProperty, false);
            close.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);

            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(HeaderProperty));
            header.SetValue(ContentPresenter.ContentTemplateProperty, new TemplateBindingExtension(HeaderTemplateProperty));
            header.SetValue(TextElement.FontSizeProperty, 20.0);
            header.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);

            headerRow.AppendChild(close);
            headerRow.AppendChild(header);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            content.SetValue(ContentPresenter.ContentTemplateProperty, new TemplateBindingExtension(ContentTemplateProperty));
            content.SetValue(MarginProperty, new TemplateBindingExtension(PaddingProperty));

            dock.AppendChild(headerRow);
            dock.AppendChild(content);
            border.AppendChild(dock);

            var template = new ControlTemplate(typeof(Flyout)) { VisualTree = border };
            template.Seal();
            return template;
        }
    }

    /// <summary>Holds a window's flyouts; a Grid items panel lets them overlay each other.</summary>
    public class FlyoutsControl : ItemsControl
    {
        static FlyoutsControl()
        {
            var panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));
            panel.Seal();
            ItemsPanelProperty.OverrideMetadata(typeof(FlyoutsControl), new FrameworkPropertyMetadata(panel));
        }
    }
}
