using kairo.unity.form;
using kairo.unity.ui;
using form;
using game;

namespace surface
{
    public class GameView : kairo.unity.surface.View
    {
        private java.util.Vector effects_ = new java.util.Vector();

        public static GameView GetInstance()
        {
            return (GameView)kairo.unity.surface.View.instance_;
        }

        public int GetSideSoftWidth()
        {
            return 0;
        }

        public TouchEffect AddEffect(int type, int x, int y, int time, object arg)
        {
            for (int i = this.effects_.Size() - 1; i >= 0; i--)
            {
                if (((TouchEffect)this.effects_.ElementAt(i)).type_ == type)
                {
                    this.effects_.RemoveElementAt(i);
                }
            }
            TouchEffect effect = new TouchEffect();
            effect.type_ = type;
            effect.time_ = time;
            effect.arg_ = arg;
            this.effects_.AddElement(effect);
            return effect;
        }

        public void Draw(Graphics g)
        {
            int[] cpos = new int[2];
            for (int i = this.effects_.Size() - 1; i >= 0; i--)
            {
                TouchEffect effect = (TouchEffect)this.effects_.ElementAt(i);
                Human human = effect.arg_ as Human;
                if (effect.time_ == 0 || (human != null && (!UserData.GetInstance().humans_.Contains(human) || Camera.GetInstance().subHuman_ != human)))
                {
                    this.effects_.RemoveElementAt(i);
                    continue;
                }
                if (effect.time_ > 0)
                {
                    effect.time_--;
                }
                GameForm game = FormManager.GetInstance().GetTopForm() as GameForm;
                if (human != null && game != null)
                {
                    // the game screen is drawn scaled about the camera's centre
                    int[] center = new int[2];
                    Camera.ConvertGlobalToCamera(Camera.pos, center);
                    Camera.ConvertGlobalToCamera(human.pos_, cpos);
                    float scale = game.scale_ / 100f;
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
                    g.DrawString("▼", center[0] + (cpos[0] - 6 - center[0]) * scale, center[1] + (cpos[1] - 56 - center[1]) * scale);
                }
            }
            MyFormBase top = FormManager.GetInstance().GetTopForm() as MyFormBase;
            if (top != null)
            {
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                g.DrawString(top.softLabel_[0], 2f, 228f);
                g.DrawString(top.softLabel_[1], this.GetGameWidth() - 2 - new Font().StringWidth(top.softLabel_[1]), 228f);
            }
        }
    }
}
