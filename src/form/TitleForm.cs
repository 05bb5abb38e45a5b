using kairo.unity.ui;

namespace form
{
    public class TitleForm : MyFormBase
    {
        public const int FORM_ID = 1;

        public TitleForm() : base(FORM_ID)
        {
        }

        public override bool Init()
        {
            this.canvas_.DecideKeyState();
            this.apdat_.PlayBgm(1);
            return true;
        }

        public override bool Update()
        {
            if (this.canvas_.CheckKeyPulse(MyCanvas.VK_CENTER))
            {
                this.formMan_.ChangeCurrentForm(this.apdat_.frmGame_);
            }
            return true;
        }

        public override void Draw(Graphics g)
        {
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            g.FillRect(0f, 0f, this.view_.GetGameWidth(), this.view_.GetGameHeight());
            g.SetColor(Graphics.GetColorOfRGB(255, 215, 0));
            g.DrawString("ピラミッド建設記", 72f, 90f);
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString("決定キーでスタート", 66f, 150f);
        }
    }
}
