using kairo.unity.form;
using kairo.unity.graphics;
using kairo.unity.ui;
using form;
using surface;

namespace main
{
    public class MyApplication : IApplication
    {
        public const string PACKAGE_NAME = "jp.kairo.pyramidL";

        private MyCanvas canvas_;

        private GameView view_;

        private AppData apdat_;

        private Image screen_ = new Image(240, 240);

        public MyApplication()
        {
            new FormManager();
            this.canvas_ = new MyCanvas();
            this.view_ = new GameView();
            this.apdat_ = new AppData();
            FormManager.GetInstance().Push(this.apdat_.frmTitle_);
        }

        public override string GetPackageName()
        {
            return PACKAGE_NAME;
        }

        public bool RunFrame()
        {
            FormManager formMan = FormManager.GetInstance();
            this.canvas_.UpdateKeys();
            formMan.Update();
            this.screen_.Clear();
            this.view_.ClearTouches();
            if (formMan.GetTopForm() == null)
            {
                return false;
            }
            Offscreen.RenderAll();
            formMan.Draw(new Graphics(this.screen_));
            this.view_.Draw(new Graphics(this.screen_));
            return true;
        }

        public Image GetScreen()
        {
            return this.screen_;
        }
    }
}
