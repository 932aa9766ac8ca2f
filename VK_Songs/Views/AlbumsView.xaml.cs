/*
 * Code-behind for the albums view that only loads its XAML and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.Services;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI.Method;
using VK_Songs.VKAPI.Model;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для AlbumsView.xaml
    /// </summary>
    public partial class AlbumsView : UserControl
    {
        public AlbumsView()
        {
            InitializeComponent();
        }
    }
}
