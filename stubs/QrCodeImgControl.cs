// Stand-in for the QrCodeImgControl of the QrCode.Net library, which no registry here serves: a
// PictureBox that shows its Text as a QR code, drawn by the QRCoder package.
using System.Drawing;
using System.Windows.Forms;
using QRCoder;

namespace Gma.QrCodeNet.Encoding.Windows.Controls
{
    public class QrCodeImgControl : PictureBox
    {
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Image = string.IsNullOrEmpty(value) ? null : QRCodeHelper.GetQRCode(value, 4, Color.Black, Color.White, QRCodeGenerator.ECCLevel.M);
            }
        }
    }
}
