namespace Talranor.UI
{
    // Width and height of an image, asked with the program's two-value dialog; 0 when cancelled.
    public class ImageSize : InputBox2
    {
        public ImageSize()
        {
            Text = "图像尺寸";
            MesName1 = "宽度";
            MesName2 = "高度";
        }

        public int width_
        {
            get
            {
                int value;
                return int.TryParse(Message1_, out value) ? value : 0;
            }
            set
            {
                Message1_ = value.ToString();
            }
        }

        public int height_
        {
            get
            {
                int value;
                return int.TryParse(Message2_, out value) ? value : 0;
            }
            set
            {
                Message2_ = value.ToString();
            }
        }
    }
}
