using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.ui;

namespace form
{
    public class MyFormBase : FormBase
    {
        private static Dictionary<int, int> touchValues_ = new Dictionary<int, int>();

        public main.AppData apdat_;

        public MyCanvas canvas_;

        public surface.GameView view_;

        public IApplication app_;

        public FormManager formMan_;

        public string[] softLabel_ = new string[4];

        public MyFormBase(int id) : base(id)
        {
            this.apdat_ = main.AppData.GetInstance();
            this.canvas_ = (MyCanvas)Canvas.GetInstance();
            this.view_ = surface.GameView.GetInstance();
            this.app_ = IApplication.GetCurrentApp();
            this.formMan_ = FormManager.GetInstance();
        }

        public bool Push(FormBase form)
        {
            return this.apdat_.Push(form);
        }

        public bool Pop()
        {
            return this.formMan_.Remove(this);
        }

        public bool Active()
        {
            return this.formMan_.GetTopForm() == this;
        }

        public void SetSoftLabel(string label0, string label1, string label2, string label3)
        {
            this.softLabel_ = new string[]{label0, label1, label2, label3};
        }

        public int GetTouchValue(int key, int defaultValue)
        {
            return touchValues_.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public void SetTouchValue(int key, int value)
        {
            touchValues_[key] = value;
        }

        public static string LT(string text)
        {
            return text;
        }

        public static string LT(string text, long arg0)
        {
            return text.Replace("<0>", arg0.ToString());
        }

        public static string LF(string fontSpec)
        {
            return fontSpec;
        }
    }
}
