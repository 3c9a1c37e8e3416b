using System.Drawing;
using System.Windows.Forms;

namespace coinBits
{
    /// <summary>
    /// One coin: heads is a one bit, tails a zero bit.
    /// </summary>
    public class BitClass : PictureBox
    {
        private Bitmap heads_;
        private Bitmap tails_;
        private bool isSet_;

        public BitClass(Bitmap heads, Bitmap tails)
        {
            heads_ = heads;
            tails_ = tails;
        }

        public bool isSet
        {
            get { return isSet_; }
            set
            {
                isSet_ = value;
                Image = isSet_ ? heads_ : tails_;
            }
        }
    }
}
