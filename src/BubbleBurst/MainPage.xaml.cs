/*
 * Serves as the main menu page, with buttons that open the game page, show the goal text, an about
 * box and the high-score table. The static settings field is the isolated-storage store that
 * BurstPage also uses for the "highScores" array, so both pages read and write the same five-slot
 * table.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;

namespace BubbleBurst
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Static, so BurstPage reaches it as MainPage.settings without holding a page instance.
        /// </summary>
        public static IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/BurstPage.xaml", UriKind.Relative));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public ImageBrush getMyImage(string choice)
        {
            ImageBrush blank = new ImageBrush();
            blank.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Images/" + choice + ".png", UriKind.Relative));
            return blank;
        }

        /// <summary>
        /// Shows an about box of three lines of author details.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Sam Carter");
            sb.AppendLine("Example University Student");
            sb.Append("sam.carter@mail.example");

            MessageBox.Show(sb.ToString(), "About", MessageBoxButton.OK);
        }

        /// <summary>
        /// Reads the five-slot table, creating and saving a new one if it is absent, so the key
        /// exists afterwards even before any game. It lists the scores one per line, highest first,
        /// in the order BurstPage keeps them.
        /// </summary>
        public void HighScorers()
        {
            int[] values;

            if (settings.Contains("highScores"))
            {
                values = (int[])settings["highScores"];
            }
            else
            {
                int[] hs = new int[5];

                settings["highScores"] = hs;
                values = hs;
            }

            settings.Save();

           StringBuilder sb = new StringBuilder();
           
           foreach (int num in values)
           {
               sb.AppendLine(num.ToString());
           }

            MessageBox.Show(sb.ToString(),"High Scores",MessageBoxButton.OK);

        }

        /// <summary>
        /// Shows the goal and controls text, with blank lines as spacers.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("Goal");
            sb.AppendLine("The goal of the game is to clear all the bubbles.  Bursting a bubble clears all the bubbles with the same colour next to it, above it or below it. To burst a bubble click on the bubble");
            sb.AppendLine("");
            sb.AppendLine("Controls");
            sb.AppendLine("");
            sb.AppendLine("Click on a bubble to burst the group of bubbles with the same colour");

            MessageBox.Show(sb.ToString(), "Bubble Burst", MessageBoxButton.OK);
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            HighScorers();
        }


    }
}
