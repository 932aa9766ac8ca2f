// Stand-in for MahApps.Metro's ProgressRing (the real package is not served here): only what VK Songs uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace MahApps.Metro.Controls
{
    /// <summary>An indeterminate busy indicator (a spinning arc), visible only while IsActive.</summary>
    public class ProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(ProgressRing),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((ProgressRing)d).UpdateState()));

        private static readonly ControlTemplate RingTemplate = BuildTemplate();
        private readonly RotateTransform rotation = new RotateTransform();

        public ProgressRing()
        {
            Template = RingTemplate;
            Width = 40;
            Height = 40;
            IsTabStop = false;
            SetResourceReference(ForegroundProperty, "AccentColorBrush");
            Loaded += (s, e) => UpdateState();
            Unloaded += (s, e) => rotation.BeginAnimation(RotateTransform.AngleProperty, null);
            UpdateState();
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Ring") is UIElement ring)
                ring.RenderTransform = rotation;
        }

        private void UpdateState()
        {
            Visibility = IsActive ? Visibility.Visible : Visibility.Collapsed;
            // Spin only while active and on screen.
            var spin = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(1))) { RepeatBehavior = RepeatBehavior.Forever };
            rotation.BeginAnimation(RotateTransform.AngleProperty, IsActive && IsLoaded ? spin : null);
        }

        // Viewbox > Grid (40x40, rotated) > Path (three-quarter arc).
        private static ControlTemplate BuildTemplate()
        {
            // Draws a single spinning arc, unlike MahApps' ring of moving dots.
            var box = new FrameworkElementFactory(typeof(Viewbox));
            var ring = new FrameworkElementFactory(typeof(Grid));
            ring.Name = "PART_Ring";
            ring.SetValue(WidthProperty, 40.0);
            ring.SetValue(HeightProperty, 40.0);
            ring.SetValue(RenderTransformOriginProperty, new Point(0.5, 0.5));

            var arcGeometry = Geometry.Parse("M 20,3 A 17,17 0 1 1 3,20");
            arcGeometry.Freeze();
            var arc = new FrameworkElementFactory(typeof(Path));
            arc.SetValue(Path.DataProperty, arcGeometry);
            arc.SetValue(Shape.StrokeProperty, new TemplateBindingExtension(ForegroundProperty));
            arc.SetValue(Shape.StrokeThicknessProperty, 4.0);
            arc.SetValue(Shape.StrokeStartLineCapProperty, PenLineCap.Round);
            arc.SetValue(Shape.StrokeEndLineCapProperty, PenLineCap.Round);

            ring.AppendChild(arc);
            box.AppendChild(ring);

            var template = new ControlTemplate(typeof(ProgressRing)) { VisualTree = box };
            template.Seal();
            return template;
        }
    }
}
