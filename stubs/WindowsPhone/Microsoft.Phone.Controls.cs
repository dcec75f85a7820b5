// Stand-in for the Windows Phone SDK: the page, the frame that navigates between pages, and the
// phone toolkit's WrapPanel.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        /// <summary>
        /// The pages left by Navigate, the last one on top.
        /// </summary>
        private Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        /// <summary>
        /// Creates the page that the .xaml at this Uri names in x:Class, from the application's
        /// assembly, and shows it.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Assembly assembly = Application.Current.GetType().Assembly;
            XElement xaml = Application.ReadXaml(assembly, source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                if (NavigationFailed != null)
                {
                    NavigationFailed(this, new NavigationFailedEventArgs());
                }
                return false;
            }

            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType((string)xaml.Attribute(Application.Xaml + "Class")));
            page.NavigationService = new NavigationService(this);
            if (Content != null)
            {
                backStack.Push((PhoneApplicationPage)Content);
            }
            Show(page);
            return true;
        }

        public void GoBack()
        {
            Show(backStack.Pop());
        }

        private void Show(PhoneApplicationPage page)
        {
            Content = page;
            if (Navigated != null)
            {
                Navigated(this, new NavigationEventArgs());
            }
            page.OnLoaded();
        }
    }

    /// <summary>
    /// The phone toolkit's WrapPanel: its children stand in rows, as many to a row as fit.
    /// </summary>
    public class WrapPanel : Panel
    {
    }
}
