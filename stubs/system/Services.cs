// Plain stand-ins for the outside services the game calls: billing (always unpaid), ads (no reward ever arrives),
// the publisher's analytics and package check (the package cannot be verified here), texts (no translations ship)
// and the platform's text input (the host answers it).
using System;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;

namespace system
{
    public static class BririlinText
    {
        public static string LT(string s) { return s; }
    }

    // The publisher's analytics and package check.
    public static class PublisherService
    {
        public static bool IsStart() { return true; }

        // The package signature cannot be verified here, so the package counts as not genuine.
        public static bool IsIllegalPackage() { return true; }

        public static void AccessCounter(int id, string name, int value, bool flag) { }
    }
}

namespace system.form
{
    // The store's purchase screen: a row per pack and a close row (touch ids 0x20000|row). The store cannot be reached, so
    // a pack answers unpaid; result_ stays -1.
    public class BillingForm : Form
    {
        public static readonly string[] PACKS = { "チケット1枚", "チケット5枚", "チケット12枚" };
        public readonly int mode_;
        public bool paid_;
        public string message_ = "";

        public BillingForm(int mode) { mode_ = mode; }

        // Only a test's own call may mark a purchase paid (paid_); the stand-in never does.
        public bool Purchase(int pack) { return paid_; }

        public void Close()
        {
            result_ = paid_ ? 0 : -1;
            if (manager_ != null)
                manager_.Remove(this);
        }

        public override void Update()
        {
            GameView.Region r = GameView.GetInstance().PopTap();
            int row = r == null ? -1 : r.id_ & 0xFFFF;
            if (row >= 0 && row < PACKS.Length)
                message_ = Purchase(row) ? "購入しました" : "購入できませんでした";
            else if (row == PACKS.Length)
                Close();
        }

        public override void Draw(Graphics g)
        {
            g.DrawString("チケット購入", 120, 20, 0);
            for (int i = 0; i <= PACKS.Length; i++)
            {
                g.DrawString(i < PACKS.Length ? PACKS[i] : "閉じる", 20, 60 + i * 30, 0);
                GameView.AddTouch(g, 32, 10, 55 + i * 30, 220, 26, 0x20000 | i);
            }
            g.DrawString(message_, 20, 60 + (PACKS.Length + 1) * 30, 0);
        }
    }

    public static class TapjoyForm
    {
        public static void ShowOfferwall() { }
        public static void ShowMovie() { }
    }
}

namespace system.panel
{
    // The platform's text input: the request waits until the host answers it (its `text` command).
    public class InputPanel
    {
        public static InputPanel open_;
        private Action<string> callback_;

        public InputPanel(string title, string text, int max, int mode, string label) { }

        public void SetItemName(string name) { }

        public void Show(Canvas canvas, Action<string> callback)
        {
            callback_ = callback;
            open_ = this;
        }

        // The user's answer: null when cancelled.
        public static bool Answer(string text)
        {
            InputPanel p = open_;
            if (p == null)
                return false;
            open_ = null;
            p.callback_(text);
            return true;
        }
    }
}
