// Stands in for the code that the phone's build generates from MainPage.xaml.
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace BubbleBurst
{
    public partial class MainPage : PhoneApplicationPage
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/BubbleBurst;component/MainPage.xaml", UriKind.Relative));
        }
    }
}
