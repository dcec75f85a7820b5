// Stands in for the code that the phone's build generates from App.xaml.
using System;
using System.Windows;

namespace BubbleBurst
{
    public partial class App : Application
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/BubbleBurst;component/App.xaml", UriKind.Relative));
        }
    }
}
