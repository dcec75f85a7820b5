/*
 * Stores a colour name and builds an ImageBrush for a colour image through a pack URI into the
 * Images folder of the named component assembly.
 */
using System;
using System.Windows.Media;

namespace ZalviLor
{
    public class BubbleImage
    {
        private string ColorName;

        public BubbleImage(string colorName)
        {
            ColorName = colorName;
        }

        public ImageBrush getMyImage(string choice)
        {
            ImageBrush blank = new ImageBrush();
            blank.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Brisanix's%20Bubbles;component/Images/" + choice +".png"));
            return blank;
        }
    }
}
