// Stand-in for the phone: launches Bubble Burst as the phone does, prints what its screen shows,
// and passes the lines read from standard input on as taps and as the Back key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    public class Phone
    {
        /// <summary>
        /// The width of the phone's screen, in pixels.
        /// </summary>
        private const double ScreenWidth = 480;

        private BubbleBurst.App app;

        public static void Main()
        {
            Phone phone = new Phone();
            phone.Launch();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!phone.Input(line))
                {
                    return;
                }
            }
            phone.Close();
        }

        /// <summary>
        /// Creates the app, raises Launching and opens its first page.
        /// </summary>
        public void Launch()
        {
            Run(delegate
            {
                app = new BubbleBurst.App();
                PhoneApplicationService.Current.OnLaunching();
                app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            });
            Show();
        }

        /// <summary>
        /// Raises Closing: the app ends.
        /// </summary>
        public void Close()
        {
            Run(delegate { PhoneApplicationService.Current.OnClosing(); });
        }

        /// <summary>
        /// Takes one line: Back, a button's text, or 'ROW COL' for a cell of the screen's
        /// WrapPanel. Returns false when the app has closed.
        /// </summary>
        public bool Input(string line)
        {
            line = line.Trim();
            if (line == "Back")
            {
                if (!app.RootFrame.CanGoBack)
                {
                    Close();
                    return false;
                }
                Run(delegate { app.RootFrame.GoBack(); });
                Show();
                return true;
            }

            Button button = Elements(app.RootVisual).OfType<Button>().FirstOrDefault(b => line == b.Content as string) ?? Cell(line);
            if (button == null)
            {
                Console.WriteLine("Nothing on the screen is called '" + line + "'.");
                return true;
            }
            Run(delegate { button.OnClick(); });
            Show();
            return true;
        }

        /// <summary>
        /// The WrapPanel's child at 'ROW COL', or null.
        /// </summary>
        private Button Cell(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int row, column;
            WrapPanel panel = Elements(app.RootVisual).OfType<WrapPanel>().FirstOrDefault();
            if (panel == null || parts.Length != 2 || !int.TryParse(parts[0], out row) || !int.TryParse(parts[1], out column))
            {
                return null;
            }
            int perRow = PerRow(panel);
            int index = row * perRow + column;
            if (row < 0 || column < 0 || column >= perRow || index >= panel.Children.Count)
            {
                return null;
            }
            return panel.Children[index] as Button;
        }

        /// <summary>
        /// Passes an exception out of the app to Application.UnhandledException, as the phone
        /// does; one that is not handled there ends the program.
        /// </summary>
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                if (!Application.Current.OnUnhandledException(exception))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Prints what RootVisual holds: texts, buttons with text as [Content], and a WrapPanel's
        /// children in numbered rows.
        /// </summary>
        private void Show()
        {
            Console.WriteLine();
            foreach (UIElement element in Elements(app.RootVisual))
            {
                TextBlock text = element as TextBlock;
                Button button = element as Button;
                WrapPanel panel = element as WrapPanel;
                if (text != null)
                {
                    Console.WriteLine(text.Text);
                }
                else if (button != null && button.Content is string)
                {
                    Console.WriteLine("[" + button.Content + "]");
                }
                else if (panel != null)
                {
                    ShowRows(panel);
                }
            }
        }

        private void ShowRows(WrapPanel panel)
        {
            int perRow = PerRow(panel);
            Console.WriteLine("  " + string.Join(" ", Enumerable.Range(0, perRow)));
            for (int row = 0; row * perRow < panel.Children.Count; row++)
            {
                IEnumerable<UIElement> cells = panel.Children.Skip(row * perRow).Take(perRow);
                Console.WriteLine(row + " " + string.Join(" ", cells.Select(Letter)));
            }
        }

        private static int PerRow(WrapPanel panel)
        {
            FrameworkElement first = panel.Children.FirstOrDefault() as FrameworkElement;
            return first == null || first.Width <= 0 ? 1 : Math.Max(1, (int)(ScreenWidth / first.Width));
        }

        /// <summary>
        /// The first letter of the file name of the cell's background image, or '.' for none.
        /// </summary>
        private static char Letter(UIElement cell)
        {
            Control control = cell as Control;
            ImageBrush brush = control == null ? null : control.Background as ImageBrush;
            BitmapImage image = brush == null ? null : brush.ImageSource as BitmapImage;
            return image == null ? '.' : Path.GetFileName(image.UriSource.OriginalString)[0];
        }

        /// <summary>
        /// The element and all that it holds, in the order of the screen.
        /// </summary>
        private static IEnumerable<UIElement> Elements(object element)
        {
            UIElement ui = element as UIElement;
            if (ui == null)
            {
                yield break;
            }
            yield return ui;

            IEnumerable<object> children = ui is Panel ? ((Panel)ui).Children : ui is ContentControl ? new[] { ((ContentControl)ui).Content } : new object[0];
            foreach (object child in children)
            {
                foreach (UIElement inner in Elements(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
