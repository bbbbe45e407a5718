/*
 * Pairs a URL, fixed at construction, with the bitmap fetched for it, which stays null until
 * something assigns it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PELNERIX.Common.DataObjects
{
    public class ImageUrlPair
    {
        private Bitmap _image;
        private string _url;


        public Bitmap Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public string Url
        {
            get { return  _url; }
        }

        public ImageUrlPair(string url)
        {
            _url = url;
        }
    }
}
