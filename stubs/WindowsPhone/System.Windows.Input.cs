// Stand-in for the Windows Phone SDK: the key events of System.Windows.Input.
namespace System.Windows.Input
{
    public enum Key
    {
        Back
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; set; }
    }
}
