// Stand-in for the maker's kairo.unity.graphics offscreen layers.
using System.Collections.Generic;

namespace kairo.unity.graphics
{
    public class Offscreen
    {
        public delegate bool RenderMethod(kairo.unity.ui.Graphics g, Offscreen offscreen);

        public delegate void GetLayoutMethod(out int width, out int height, out kairo.unity.ui.Image.Format format, out kairo.unity.ui.Image.Filter filterMode);

        private static List<Offscreen> live_ = new List<Offscreen>();

        private RenderMethod dynamicRender_;
        private RenderMethod staticRender_;
        private GetLayoutMethod getLayout_;
        private kairo.unity.ui.Image statics_;
        private kairo.unity.ui.Image image_;
        private bool staticsPending_ = true;

        public static Offscreen CreateOffscreen(RenderMethod dynamicRender, RenderMethod staticRender, GetLayoutMethod getLayout, int option)
        {
            Offscreen offscreen = new Offscreen();
            offscreen.dynamicRender_ = dynamicRender;
            offscreen.staticRender_ = staticRender;
            offscreen.getLayout_ = getLayout;
            live_.Add(offscreen);
            return offscreen;
        }

        public kairo.unity.ui.Image Image
        {
            get { return image_; }
        }

        public void Dispose()
        {
            live_.Remove(this);
        }

        public void RenderStatics()
        {
            staticsPending_ = true;
        }

        public static void RenderAll()
        {
            foreach (Offscreen offscreen in new List<Offscreen>(live_))
            {
                offscreen.Render();
            }
        }

        private void Render()
        {
            int width;
            int height;
            kairo.unity.ui.Image.Format format;
            kairo.unity.ui.Image.Filter filter;
            getLayout_(out width, out height, out format, out filter);
            if (image_ == null || image_.GetWidth() != width || image_.GetHeight() != height)
            {
                statics_ = new kairo.unity.ui.Image(width, height);
                image_ = new kairo.unity.ui.Image(width, height);
                staticsPending_ = true;
            }
            if (staticsPending_)
            {
                statics_.Clear();
                if (staticRender_ != null)
                {
                    staticRender_(new kairo.unity.ui.Graphics(statics_), this);
                }
                staticsPending_ = false;
            }
            image_.Clear();
            new kairo.unity.ui.Graphics(image_).DrawImage(statics_, 0, 0);
            if (dynamicRender_ != null)
            {
                dynamicRender_(new kairo.unity.ui.Graphics(image_), this);
            }
        }
    }
}
