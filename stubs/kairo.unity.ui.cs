// Stand-in for the maker's kairo.unity.ui framework (renderer, keys, sound, app).
using System;
using System.Collections.Generic;

namespace kairo.unity.ui
{
    public class Image
    {
        public enum Format
        {
            ARGB32
        }

        public enum Filter
        {
            None
        }

        public class Item
        {
            public string text_;
            public int x_;
            public int y_;
            public int color_;
        }

        public List<Item> items_ = new List<Item>();
        private int width_;
        private int height_;

        public Image(int width, int height)
        {
            width_ = width;
            height_ = height;
        }

        public int GetWidth()
        {
            return width_;
        }

        public int GetHeight()
        {
            return height_;
        }

        public void Clear()
        {
            items_.Clear();
        }

        public void Put(string text, int x, int y, int color)
        {
            foreach (Item item in items_)
            {
                if (item.text_ == text && item.x_ == x && item.y_ == y)
                {
                    return;
                }
            }
            Item added = new Item();
            added.text_ = text;
            added.x_ = x;
            added.y_ = y;
            added.color_ = color;
            items_.Add(added);
        }

        public void Erase(int x, int y, int w, int h)
        {
            items_.RemoveAll(item => item.x_ >= x && item.x_ < x + w && item.y_ >= y && item.y_ < y + h);
        }

        public string GetText()
        {
            List<Item> sorted = new List<Item>(items_);
            sorted.Sort((a, b) => a.y_ != b.y_ ? a.y_.CompareTo(b.y_) : a.x_.CompareTo(b.x_));
            List<string> lines = new List<string>();
            foreach (Item item in sorted)
            {
                string line = $"{item.x_,4}{item.y_,4} {item.text_}";
                if (item.color_ == 0xFF0000)
                {
                    line += " (red)";
                }
                lines.Add(line);
            }
            return string.Join("\n", lines);
        }
    }

    public class Font
    {
        public int StringWidth(string text)
        {
            if (text == null)
            {
                return 0;
            }
            int width = 0;
            foreach (char c in text)
            {
                width += (c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F)) ? 6 : 12;
            }
            return width;
        }
    }

    public class Graphics
    {
        private Image target_;
        private int color_;
        private int originX_;
        private int originY_;
        private List<float[]> clips_ = new List<float[]>();
        private int mode_;
        private int alpha_ = 255;
        private Font font_ = new Font();

        public Graphics(Image target)
        {
            target_ = target;
        }

        public static int GetColorOfRGB(int r, int g, int b)
        {
            return (r << 16) | (g << 8) | b;
        }

        public void Dispose(bool flag)
        {
        }

        public Font GetFont(Font font)
        {
            return font ?? font_;
        }

        public void SetColor(int color)
        {
            color_ = color;
        }

        public void SetColor(int r, int g, int b)
        {
            color_ = GetColorOfRGB(r, g, b);
        }

        public void DrawString(string text, float x, float y)
        {
            Put(text, x, y, color_);
        }

        public void DrawString(string text, float x, float y, int anchor)
        {
            if (anchor == 2)
            {
                DrawString(text, x - font_.StringWidth(text) / 2, y);
            }
            else
            {
                DrawString(text, x, y);
            }
        }

        public void DrawString(string fontSpec, string text, float x, float y)
        {
            DrawString(text, x, y);
        }

        public void FillRect(float x, float y, float w, float h)
        {
            float[] rect = Intersect(new float[] { originX_ + x, originY_ + y, w, h }, TopClip());
            target_.Erase((int)rect[0], (int)rect[1], (int)rect[2], (int)rect[3]);
        }

        public void DrawRect(float x, float y, float w, float h)
        {
        }

        public void DrawLine(float x0, float y0, float x1, float y1, float width)
        {
        }

        public void CopyArea(int x, int y, int w, int h, int dx, int dy)
        {
        }

        public void DrawImage(Image image, float x, float y)
        {
            DrawImage(image, x, y, 0, 0, image.GetWidth(), image.GetHeight());
        }

        public void DrawImage(Image image, float dx, float dy, int sx, int sy, int w, int h)
        {
            foreach (Image.Item item in new List<Image.Item>(image.items_))
            {
                if (item.x_ >= sx && item.x_ < sx + w && item.y_ >= sy && item.y_ < sy + h)
                {
                    Put(item.text_, dx + item.x_ - sx, dy + item.y_ - sy, item.color_);
                }
            }
        }

        public void DrawScaledImage(Image image, float dx, float dy, float dw, float dh, int sx, int sy, int sw, int sh)
        {
            if (sw == 0 || sh == 0)
            {
                return;
            }
            foreach (Image.Item item in new List<Image.Item>(image.items_))
            {
                if (item.x_ >= sx && item.x_ < sx + sw && item.y_ >= sy && item.y_ < sy + sh)
                {
                    Put(item.text_, dx + (item.x_ - sx) * dw / sw, dy + (item.y_ - sy) * dh / sh, item.color_);
                }
            }
        }

        public void ClipRect(float x, float y, float w, float h, bool push)
        {
            float[] rect = Intersect(new float[] { originX_ + x, originY_ + y, w, h }, TopClip());
            if (push || clips_.Count == 0)
            {
                clips_.Add(rect);
            }
            else
            {
                clips_[clips_.Count - 1] = rect;
            }
        }

        public void PopClip()
        {
            if (clips_.Count > 0)
            {
                clips_.RemoveAt(clips_.Count - 1);
            }
        }

        public void SetClip(float x, float y, float w, float h)
        {
            float[] rect = new float[] { originX_ + x, originY_ + y, w, h };
            if (clips_.Count == 0)
            {
                clips_.Add(rect);
            }
            else
            {
                clips_[clips_.Count - 1] = rect;
            }
        }

        public void ClearClip()
        {
            clips_.Clear();
        }

        public void SetRenderMode()
        {
            mode_ = 0;
            alpha_ = 255;
        }

        public void SetRenderMode(int mode, int alpha)
        {
            mode_ = mode;
            alpha_ = alpha;
        }

        public int GetOriginX()
        {
            return originX_;
        }

        public int GetOriginY()
        {
            return originY_;
        }

        public void SetOrigin(int x, int y)
        {
            originX_ = x;
            originY_ = y;
        }

        private float[] TopClip()
        {
            return clips_.Count == 0 ? null : clips_[clips_.Count - 1];
        }

        private static float[] Intersect(float[] a, float[] b)
        {
            if (b == null)
            {
                return a;
            }
            float x0 = Math.Max(a[0], b[0]);
            float y0 = Math.Max(a[1], b[1]);
            float x1 = Math.Min(a[0] + a[2], b[0] + b[2]);
            float y1 = Math.Min(a[1] + a[3], b[1] + b[3]);
            return new float[] { x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0) };
        }

        private void Put(string text, float x, float y, int color)
        {
            int px = originX_ + (int)x;
            int py = originY_ + (int)y;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            float[] clip = TopClip();
            if (clip != null && (px < clip[0] || px >= clip[0] + clip[2] || py < clip[1] || py >= clip[1] + clip[3]))
            {
                return;
            }
            target_.Put(text, px, py, color);
        }
    }

    public class Seb
    {
        private static int[] clip_;
        private int width_;
        private int height_;

        public Seb(int width, int height)
        {
            width_ = width;
            height_ = height;
        }

        public static void SetClip(int x, int y, int w, int h)
        {
            clip_ = new int[] { x, y, w, h };
        }

        public static void ClearClip()
        {
            clip_ = null;
        }

        public void DrawFrame(Graphics g, float x, float y, Image[] images, int frame, int option)
        {
        }
    }

    public class Sound
    {
        public string name_;
        public int channel_;

        public Sound(string name, int channel)
        {
            name_ = name;
            channel_ = channel;
        }
    }

    public class SoundPlayer
    {
        private static SoundPlayer instance_;
        private int[] volume_ = new int[2];
        private bool[] mute_ = new bool[2];

        public static SoundPlayer GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new SoundPlayer();
            }
            return instance_;
        }

        public void SetVolume(int channel, int volume)
        {
            volume_[channel] = volume;
        }

        public void SetMute(int channel, bool mute)
        {
            mute_[channel] = mute;
        }

        public void Play(Sound sound)
        {
            if (sound == null)
            {
                return;
            }
            if (sound.channel_ >= 0 && sound.channel_ < mute_.Length && mute_[sound.channel_])
            {
                return;
            }
            Console.WriteLine("♪ " + sound.name_);
        }
    }

    public class Canvas
    {
        private static Canvas instance_;
        private int held_;
        private int pulse_;
        private int repeat_;
        private int pressed_;
        private int clicked_;

        public Canvas()
        {
            instance_ = this;
        }

        public static Canvas GetInstance()
        {
            return instance_;
        }

        public void PressKey(int key)
        {
            pressed_ |= key;
        }

        public void UpdateKeys()
        {
            pulse_ = pressed_ | clicked_;
            held_ = pulse_;
            repeat_ = pulse_;
            pressed_ = 0;
            clicked_ = 0;
        }

        public void DecideKeyState()
        {
            held_ = 0;
            pulse_ = 0;
            repeat_ = 0;
            pressed_ = 0;
            clicked_ = 0;
        }

        public bool CheckKeyState(int key)
        {
            return (held_ & key) != 0;
        }

        public bool CheckKeyPulse(int key)
        {
            return (pulse_ & key) != 0;
        }

        public bool CheckKeyRepeat(int key)
        {
            return (repeat_ & key) != 0;
        }

        public void KeyClick(int key)
        {
            clicked_ |= key;
        }

        public static void OpenBrowser(string url)
        {
            Console.WriteLine("browser: " + url);
        }
    }

    public abstract class IApplication
    {
        private static IApplication current_;

        protected IApplication()
        {
            current_ = this;
        }

        public static IApplication GetCurrentApp()
        {
            return current_;
        }

        public abstract string GetPackageName();

        // The stand-in screen has one orientation.
        public void SetOrientation(int orientation)
        {
        }
    }
}
