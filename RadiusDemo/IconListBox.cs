/*
 * Draws a list box whose items are RConnection objects, each shown as its ToString text. Items
 * whose state equals RConnection.CONNECTED get the greenball image at the left edge with the text
 * after it, while other items get the same indent without an image, so all text lines up.
 */
namespace RadiusDemo
{
    class IconListBox : System.Windows.Forms.ListBox
    {
        int imgWidth = 0;

        public IconListBox()
        {
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            // The cached width gives unconnected items the same indent as connected ones.
            imgWidth = Properties.Resources.greenball.Width;
        }
      
        System.Drawing.Image getImg(RConnection connection)
        {
            if (connection.state == RConnection.CONNECTED)
            {
                return Properties.Resources.greenball;
            }
            return null;
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            RConnection item;

            var r = e.Bounds;
            var brush = new System.Drawing.SolidBrush(e.ForeColor);

            try
            {
                // If this throws, for example on an index of -1 or an item that is not an
                // RConnection, the empty catch leaves only the background and focus rectangle
                // drawn.
                item = (RConnection)Items[e.Index];
                var img = getImg(item);
                if (img != null)
                {
                    e.Graphics.DrawImage(img, r.Left, r.Top);
                    e.Graphics.DrawString(item.ToString(), e.Font, brush, r.Left + img.Width, r.Top);
                    // Each read of the resource builds a new bitmap.
                    img.Dispose();
                }
                else
                {
                    e.Graphics.DrawString(item.ToString(), e.Font, brush, r.Left + imgWidth, r.Top);
                }
            }
            catch { }
            brush.Dispose();
            base.OnDrawItem(e);
        }
    }
}
