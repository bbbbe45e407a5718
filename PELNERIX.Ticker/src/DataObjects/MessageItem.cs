/*
 * A message entry for the ticker, holding its text, an optional icon and a source object, and
 * rendering them into bitmaps on demand. GetDisplayImage lazily builds and caches one plain and
 * one highlighted image, and the matching width and height properties are filled in as each image
 * is created. Both image kinds share one layout routine that measures the text, reserves 16 pixels
 * for the icon and enforces a 16-pixel minimum height.
 */
using System;
using System.Drawing;

namespace PELNERIX.Ticker.DataObjects
{
    [Serializable()]
    public class MessageItem
    {
        private string _text;        
        private Bitmap _icon;        
        private Bitmap _displayImage;
        private Bitmap _displayImageHighlighted;
        private int _offSet;        
        private object _sourceObject;
        
        /// <summary>
        /// These sizes stay 0 until GetDisplayImage has built the matching image.
        /// </summary>
        private int _highlightImageWidth;
        private int _imageWidth;
        private int _highlightImageHeight;
        private int _imageHeight;

        #region public properties

        public int HighlightImageHeight
        {
            get { return _highlightImageHeight; }
        }
        public int ImageHeight
        {
            get { return _imageHeight; }
        }
        public int HighlightImageWidth
        {
            get { return _highlightImageWidth; }
        }
        public int ImageWidth
        {
            get { return _imageWidth; }
        }
        public object SourceObject
        {
            get { return _sourceObject; }
            set
            {
                _sourceObject = value;
            }
        }
        public Bitmap Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
            }
        }
        public int Offset
        {
            get { return _offSet; }
            set { _offSet = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        } 

        #endregion

        public MessageItem(object sourceObject, string message)
        {
            this._sourceObject = sourceObject;
            this._text = message;            
        }

        public MessageItem(object sourceObject, string message, Bitmap icon) : this(sourceObject, message)
        {            
            this._icon = icon;            
        }

        /// <summary>
        /// Each variant is built on its first request and then reused, so later changes to Text or
        /// Icon do not alter an image that is already cached.
        /// </summary>
        public Bitmap GetDisplayImage(bool isHighlighted)
        {
            Bitmap img;

            if (isHighlighted)
            {
                img = this._displayImageHighlighted ?? CreateDisplayImage(isHighlighted);
                this._displayImageHighlighted = img;
            }
            else
            {
                img = this._displayImage ?? CreateDisplayImage(isHighlighted);
                this._displayImage = img;
            }

            return img;
        }

        private Bitmap CreateDisplayImage(bool isHighlighted)
        {
            Bitmap img = null;            

            // The highlighted variant uses an underlined blue default font and records its size in
            // the highlight fields; the plain variant uses the system control text colour.
            if (isHighlighted)
            {
                using (Font f = new Font(SystemFonts.DefaultFont, FontStyle.Underline))
                {
                    using (SolidBrush b = new SolidBrush(Color.Blue))
                    {
                        img = CreateDisplayImage(b, f);
                        _highlightImageWidth = img.Width;
                        _highlightImageHeight = img.Height;
                    }
                }
            }
            else
            {
                using (SolidBrush b = new SolidBrush(SystemColors.ControlText))
                {
                    img = CreateDisplayImage(b, SystemFonts.DefaultFont);
                    _imageWidth = img.Width;
                    _imageHeight = img.Height;
                }
            }

            return img;
        }

        private Bitmap CreateDisplayImage(Brush brush, Font font)
        {
            // A throwaway 10x10 bitmap supplies a Graphics object so the text can be measured
            // before the final size is known; both are disposed right after measuring.
            Bitmap img = new Bitmap(10, 10);
            Graphics imgGraphics = Graphics.FromImage(img);

            var displaySize = imgGraphics.MeasureString(Text, font);
            imgGraphics.Dispose();
            img.Dispose();

            // For example, text measured at 80x13 with an icon gives 96x16, because 16 is added
            // for the icon and the height is raised to 16.
            if(Icon != null)
                displaySize.Width += 16;

            displaySize.Height = displaySize.Height > 16 ? displaySize.Height : 16;

            // The casts truncate fractional sizes, so a width of 96.7 becomes 96.
            img = new Bitmap((int)displaySize.Width, (int)displaySize.Height);
            using (Graphics g = Graphics.FromImage(img))
            {
                if (Icon != null)
                {
                    g.DrawImage(Icon, new Rectangle(0, 0, 16, 16));
                    // Text starts after the 16-pixel icon column and 2 pixels down in both
                    // layouts.
                    g.DrawString(this.Text, font, brush, new PointF(16, 2));
                }
                else
                    g.DrawString(this.Text, font, brush, new PointF(0, 2));

                g.Dispose();
            }

            return img;
        }
    }
} 
