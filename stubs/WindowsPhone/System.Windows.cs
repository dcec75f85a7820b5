// Stand-in for the Windows Phone SDK: the elements, events and message box of System.Windows.
using System;
using System.Collections.Generic;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// The x:Name elements of the .xaml that this element was loaded from.
        /// </summary>
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public double Width { get; set; }

        public double Height { get; set; }

        public event RoutedEventHandler Loaded;

        internal void OnLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, new RoutedEventArgs());
            }
        }

        public object FindName(string name)
        {
            object found;
            Names.TryGetValue(name, out found);
            return found;
        }
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK
    }

    /// <summary>
    /// Prints its caption and text to the console, where the phone stand-in shows its screen, and
    /// answers OK.
    /// </summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("== " + caption + " ==");
            Console.WriteLine(messageBoxText.TrimEnd());
            return MessageBoxResult.OK;
        }
    }
}
