// Replacement for the maker's form layer (kairo.unity.form): a form updates and draws; FormManager is the stack of forms (top updated, all drawn).
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.form
{
    public class Form
    {
        public int result_ = -1;
        public FormManager manager_;

        public virtual void Update() { }
        public virtual void Draw(Graphics g) { }
    }

    public class FormManager
    {
        private readonly List<Form> forms_ = new List<Form>();
        private readonly object lock_ = new object();
        public Graphics graphics_ = new Graphics();

        public void Push(Form f)
        {
            lock (lock_)
            {
                f.manager_ = this;
                forms_.Add(f);
            }
        }

        public bool Remove(Form f)
        {
            lock (lock_)
                return forms_.Remove(f);
        }

        public bool RemoveAllForms()
        {
            lock (lock_)
            {
                bool any = forms_.Count > 0;
                forms_.Clear();
                return any;
            }
        }

        public Form Top()
        {
            lock (lock_)
                return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
        }

        public List<Form> Forms()
        {
            lock (lock_)
                return new List<Form>(forms_);
        }

        public void UpdateTop()
        {
            Form top = Top();
            if (top != null)
                top.Update();
        }

        public void DrawAllForms()
        {
            foreach (Form f in Forms())
                f.Draw(graphics_);
        }
    }
}
