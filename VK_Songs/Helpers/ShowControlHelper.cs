/*
 * Overlays a control on the main window. Show creates an instance of the given type, wraps it in a
 * Canvas sized and centered to the control, and appends that Canvas to the window's root panel.
 * Hide removes the last child of that panel, so each Hide must follow the matching Show with
 * nothing added in between.
 */
using System.Windows;
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace VK_Songs.Helpers
{
    public static class ShowControlHelper
    {
        public static void Show(Type control, object parametr = null)
        {
            UIElement controlForShow;

            // A non-null parametr selects a one-argument constructor; null uses the parameterless
            // one.
            if (parametr != null)
            {
                controlForShow = (UIElement)Activator.CreateInstance(control, parametr);
            }
            else
            {
                controlForShow = (UIElement)Activator.CreateInstance(control);
            }
            
            Panel container = Application.Current.MainWindow.Content as Panel;
            var transparrentPanel = new Canvas();
            // Spanning 100 columns and rows lets the overlay cover a root Grid of up to that size;
            // a panel that is not a Grid ignores these values.
            Grid.SetColumnSpan(transparrentPanel, 100);
            Grid.SetRowSpan(transparrentPanel, 100);
            // A Canvas reports no desired size from its children, so the control is measured with
            // unlimited space and its natural size is copied onto the canvas to make centering
            // work.
            controlForShow.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            transparrentPanel.Width = controlForShow.DesiredSize.Width;
            transparrentPanel.Height = controlForShow.DesiredSize.Height;
            transparrentPanel.VerticalAlignment = VerticalAlignment.Center;
            transparrentPanel.HorizontalAlignment = HorizontalAlignment.Center;
            transparrentPanel.Children.Add(controlForShow);
            container.Children.Add(transparrentPanel);
        }
        public static void Hide()
        {
            Panel container = Application.Current.MainWindow.Content as Panel;
            container.Children.RemoveAt(container.Children.Count - 1);
        }
    }
}
