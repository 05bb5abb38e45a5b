// Stand-in for the maker's kairo.unity.surface framework (view, touch areas, touch events).
using System;
using System.Collections.Generic;

namespace kairo.unity.surface
{
    public class TouchComponent
    {
        public int id;
        public int value;
        public TouchOption option;
    }

    public class TouchEvent
    {
        public const int DOWN = 0;
        public const int UP = 1;
        public const int CLICK = 5;
        public const int DRAG = 8;
        public const int PINCH = 12;

        public TouchComponent component;
        public int type;
        public int x;
        public int y;
        public int dx;
        public int dy;
        public int pinch;
    }

    public class TouchOption
    {
        public int flag_;
        public int dragX_;
        public int dragY_;

        public static TouchOption Create(int flag)
        {
            TouchOption option = new TouchOption();
            option.flag_ = flag;
            return option;
        }

        public static TouchOption Drag(int x, int y)
        {
            TouchOption option = new TouchOption();
            option.dragX_ = x;
            option.dragY_ = y;
            return option;
        }

        public TouchOption Flag(int flag)
        {
            flag_ = flag;
            return this;
        }
    }

    public class View
    {
        private class Area
        {
            public int id_;
            public int x_;
            public int y_;
            public int w_;
            public int h_;
            public int value_;
            public TouchOption option_;
        }

        protected static View instance_;

        public int lastTouchX;
        public int lastTouchY;

        private List<Area> areas_ = new List<Area>();
        private TouchComponent component_;
        private int downX_;
        private int downY_;
        private int prevX_;
        private int prevY_;
        private bool dragged_;

        public View()
        {
            instance_ = this;
        }

        public static void AddTouch(kairo.unity.ui.Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
        {
            if (instance_ == null)
            {
                return;
            }
            Area area = new Area();
            area.id_ = id;
            area.x_ = x + (g != null ? g.GetOriginX() : 0);
            area.y_ = y + (g != null ? g.GetOriginY() : 0);
            area.w_ = w;
            area.h_ = h;
            area.value_ = value;
            area.option_ = option;
            instance_.areas_.Add(area);
        }

        public void ClearTouches()
        {
            areas_.Clear();
        }

        public void TouchDown(int x, int y)
        {
            lastTouchX = x;
            lastTouchY = y;
            TouchComponent component = FindComponent(x, y);
            if (component == null)
            {
                return;
            }
            component_ = component;
            downX_ = x;
            downY_ = y;
            prevX_ = x;
            prevY_ = y;
            dragged_ = false;
            Send(TouchEvent.DOWN, x, y, 0, 0, 0);
        }

        public void TouchMove(int x, int y)
        {
            if (component_ == null)
            {
                return;
            }
            lastTouchX = x;
            lastTouchY = y;
            if (Math.Abs(x - downX_) > 3 || Math.Abs(y - downY_) > 3)
            {
                dragged_ = true;
            }
            TouchOption option = component_.option;
            if (option != null && (option.dragX_ != 0 || option.dragY_ != 0))
            {
                Send(TouchEvent.DRAG, x, y, x - prevX_, y - prevY_, 0);
            }
            prevX_ = x;
            prevY_ = y;
        }

        public void TouchUp(int x, int y)
        {
            if (component_ == null)
            {
                return;
            }
            if (!dragged_)
            {
                Send(TouchEvent.CLICK, x, y, 0, 0, 0);
            }
            Send(TouchEvent.UP, x, y, 0, 0, 0);
            component_ = null;
        }

        public void Pinch(int amount)
        {
            int x = GetGameWidth() / 2;
            int y = GetGameHeight() / 2;
            TouchComponent component = FindComponent(x, y);
            if (component == null)
            {
                return;
            }
            TouchEvent e = new TouchEvent();
            e.component = component;
            e.type = TouchEvent.PINCH;
            e.x = x;
            e.y = y;
            e.pinch = amount;
            kairo.unity.form.FormManager.GetInstance().OnTouchEvent(e);
        }

        public bool CheckFirstTouch(int id)
        {
            return component_ != null && component_.id == id;
        }

        public virtual int GetGameWidth()
        {
            return 240;
        }

        public virtual int GetGameHeight()
        {
            return 240;
        }

        private TouchComponent FindComponent(int x, int y)
        {
            for (int i = areas_.Count - 1; i >= 0; i--)
            {
                Area area = areas_[i];
                if (x >= area.x_ && x < area.x_ + area.w_ && y >= area.y_ && y < area.y_ + area.h_)
                {
                    TouchComponent component = new TouchComponent();
                    component.id = area.id_;
                    component.value = area.value_;
                    component.option = area.option_;
                    return component;
                }
            }
            return null;
        }

        private void Send(int type, int x, int y, int dx, int dy, int pinch)
        {
            TouchEvent e = new TouchEvent();
            e.component = component_;
            e.type = type;
            e.x = x;
            e.y = y;
            e.dx = dx;
            e.dy = dy;
            e.pinch = pinch;
            kairo.unity.form.FormManager.GetInstance().OnTouchEvent(e);
        }
    }
}
