// Stand-in for the maker's kairo.unity.form framework (forms and the form stack).
using System.Collections.Generic;

namespace kairo.unity.form
{
    public class FormBase
    {
        private int id_;

        public FormBase(int id)
        {
            id_ = id;
        }

        public int GetId()
        {
            return id_;
        }

        public virtual bool Init()
        {
            return true;
        }

        public virtual bool Update()
        {
            return true;
        }

        public virtual bool Finish()
        {
            return true;
        }

        public virtual bool Resume()
        {
            return true;
        }

        public virtual void Draw(kairo.unity.ui.Graphics g)
        {
        }

        public virtual bool OnTouchEvent(kairo.unity.surface.TouchEvent e)
        {
            return true;
        }
    }

    public class FormManager
    {
        public const int FPS = 30;

        private static FormManager instance_;
        private List<FormBase> forms_ = new List<FormBase>();

        public FormManager()
        {
            instance_ = this;
        }

        public static FormManager GetInstance()
        {
            if (instance_ == null)
            {
                new FormManager();
            }
            return instance_;
        }

        public bool Push(FormBase form)
        {
            forms_.Add(form);
            form.Init();
            return true;
        }

        public bool Pop()
        {
            if (forms_.Count == 0)
            {
                return false;
            }
            FormBase top = forms_[forms_.Count - 1];
            forms_.RemoveAt(forms_.Count - 1);
            top.Finish();
            if (forms_.Count > 0)
            {
                forms_[forms_.Count - 1].Resume();
            }
            return true;
        }

        public bool Remove(FormBase form)
        {
            int index = forms_.IndexOf(form);
            if (index < 0)
            {
                return false;
            }
            bool wasTop = index == forms_.Count - 1;
            forms_.RemoveAt(index);
            form.Finish();
            if (wasTop && forms_.Count > 0)
            {
                forms_[forms_.Count - 1].Resume();
            }
            return true;
        }

        public FormBase GetTopForm()
        {
            return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
        }

        public void RemoveAllForms()
        {
            while (forms_.Count > 0)
            {
                FormBase top = forms_[forms_.Count - 1];
                forms_.RemoveAt(forms_.Count - 1);
                top.Finish();
            }
        }

        public void ChangeCurrentForm(FormBase form)
        {
            RemoveAllForms();
            Push(form);
        }

        public bool IsPause()
        {
            return false;
        }

        public int GetFps()
        {
            return FPS;
        }

        public void Update()
        {
            FormBase top = GetTopForm();
            if (top != null)
            {
                top.Update();
            }
        }

        public void Draw(kairo.unity.ui.Graphics g)
        {
            foreach (FormBase form in new List<FormBase>(forms_))
            {
                form.Draw(g);
            }
        }

        public void OnTouchEvent(kairo.unity.surface.TouchEvent e)
        {
            FormBase top = GetTopForm();
            if (top != null)
            {
                top.OnTouchEvent(e);
            }
        }
    }
}
