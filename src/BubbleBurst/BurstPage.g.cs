// Stands in for the code that the phone's build generates from BurstPage.xaml.
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace BubbleBurst
{
    public partial class BurstPage : PhoneApplicationPage
    {
        internal WrapPanel BubbleContainer;

        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/BubbleBurst;component/BurstPage.xaml", UriKind.Relative));
            this.BubbleContainer = ((WrapPanel)(this.FindName("BubbleContainer")));
        }
    }
}
