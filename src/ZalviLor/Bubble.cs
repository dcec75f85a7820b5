/*
 * Acts as one grid cell: a Button carrying a two-digit position string, a colour name and a free
 * flag. Fill and the two-argument constructor mark it filled and load the colour's image as its
 * background, while Free and the default constructor leave it free with a cleared colour.
 * BurstPage moves cell contents by copying these fields between bubbles, never by moving the
 * controls.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace ZalviLor
{
    public class Bubble : Button
    {
        private bool isFree;

        public bool IsFree
        {
            get { return isFree; }
            set { isFree = value; }
        }

        private string position;

        private string color;

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public Bubble()
        {

            isFree = true;
            Color = "";
        }

        public Bubble(string color, string pos)
        {
            isFree = false;
            position = pos;
            Color = color;
            this.Background = getMyImage(color);
        }

        public void Fill(string color, string pos)
        {
            isFree = false;
            position = pos;
            Color = color;
            this.Background = getMyImage(color);
        }

        /// <summary>
        /// Uses the colour name directly as the image file name under Images, resolved as a
        /// relative path.
        /// </summary>
        public ImageBrush getMyImage(string choice)
        {
            ImageBrush blank = new ImageBrush();
            blank.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Images/" + choice + ".png", UriKind.Relative));
            return blank;
        }

        public void Free()
        {
            isFree = true;
            Color = "";
            this.Background = null;
        }

        public string GetPosition()
        {
            return this.position;
        }

        public void SetPos(string pos)
        {
            this.position = pos;
        }

        public bool GetState()
        {
            return this.isFree;
        }

        public string GetColor()
        {
            return this.Color;
        }

    }
}
