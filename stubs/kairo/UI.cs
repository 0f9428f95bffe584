// Plain stand-in for the maker's renderer (kairo.unity.ui): Graphics draws no pixels but keeps the state the game relies on
// and records the strings drawn in the current frame; ResourceManager, Seb and Image are blank placeholders for the missing art.
// Canvas is a working replacement of the input part: key bits per frame with pulse, repeat and state, and two soft keys.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace kairo.unity.ui
{
    public class Matrix
    {
        public readonly float tx_, ty_, sx_, sy_;

        private Matrix(float tx, float ty, float sx, float sy) { tx_ = tx; ty_ = ty; sx_ = sx; sy_ = sy; }

        public static Matrix TranslateTemporary(float x, float y) { return new Matrix(x, y, 1, 1); }

        // Scale by sx, sy about the point cx, cy.
        public static Matrix ScaleTemporary(float sx, float sy, float cx, float cy) { return new Matrix(cx - cx * sx, cy - cy * sy, sx, sy); }
    }

    public class Image
    {
    }

    public class Graphics
    {
        public class Text
        {
            public string text_;
            public float x_, y_;
            public int color_;
            public override string ToString() { return string.Format("{0},{1} {2}", (int)x_, (int)y_, text_); }
        }

        public readonly List<Text> texts_ = new List<Text>();
        private readonly Stack<int> fonts_ = new Stack<int>();
        private readonly Stack<float[]> clips_ = new Stack<float[]>();
        private readonly Stack<float[]> imageClips_ = new Stack<float[]>();
        private readonly List<Matrix> matrices_ = new List<Matrix>();
        public int color_;
        public int flipMode_;
        public int[] renderMode_ = new int[3];

        public void BeginFrame()
        {
            texts_.Clear();
            fonts_.Clear();
            clips_.Clear();
            imageClips_.Clear();
            matrices_.Clear();
        }

        public int FontDepth() { return fonts_.Count; }

        // The visible rectangle {x, y, w, h} in screen coordinates, or null when nothing clips.
        public float[] GetClip() { return clips_.Count == 0 ? null : clips_.Peek(); }

        public static int GetColorOfRGB(int r, int g, int b) { return ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF); }

        public void SetColor(int rgb, int g = default, int b = default)
        {
            color_ = (g == 0 && b == 0) ? rgb : GetColorOfRGB(rgb, g, b);
        }

        public void SetRenderMode(int mode, int src, int dst) { renderMode_ = new[] { mode, src, dst }; }
        public void SetFlipMode(int mode) { flipMode_ = mode; }
        public void PushFont(int size) { fonts_.Push(size); }

        public void PopFont()
        {
            if (fonts_.Count > 0)
                fonts_.Pop();
        }

        private static float[] Intersect(float[] a, float x, float y, float w, float h)
        {
            if (a == null)
                return new[] { x, y, w, h };
            float l = Math.Max(a[0], x), t = Math.Max(a[1], y);
            float r = Math.Min(a[0] + a[2], x + w), b = Math.Min(a[1] + a[3], y + h);
            return new[] { l, t, Math.Max(0, r - l), Math.Max(0, b - t) };
        }

        public void ClipRect(float x, float y, float w, float h, bool intersect)
        {
            clips_.Push(intersect ? Intersect(GetClip(), x, y, w, h) : new[] { x, y, w, h });
        }

        public void PushClip(float x, float y, float w, float h) { ClipRect(x, y, w, h, true); }

        public void SetClip(float x, float y, float w, float h)
        {
            if (clips_.Count > 0)
                clips_.Pop();
            clips_.Push(new[] { x, y, w, h });
        }

        public void PopClip()
        {
            if (clips_.Count > 0)
                clips_.Pop();
        }

        public void ClearClip() { clips_.Clear(); }
        public void PushImageClip(float x, float y, float w, float h) { imageClips_.Push(new[] { x, y, w, h }); }

        public void PopImageClip()
        {
            if (imageClips_.Count > 0)
                imageClips_.Pop();
        }

        public void PushMatrix(Matrix m) { matrices_.Add(m); }
        public void ClearLocalMatrix() { matrices_.Clear(); }

        // Records the text at its top-left corner (anchor bits: 2 h-centre, 4 right, 32 v-centre, 64 bottom; 6 px a character,
        // the font size high), unless it lies wholly outside the clip.
        public void DrawString(string s, float x, float y, int anchor = default)
        {
            if (s == null)
                return;
            float w = s.Length * 6, h = fonts_.Count > 0 ? fonts_.Peek() : 10;
            x -= (anchor & 4) != 0 ? w : (anchor & 2) != 0 ? w / 2 : 0;
            y -= (anchor & 64) != 0 ? h : (anchor & 32) != 0 ? h / 2 : 0;
            float[] c = GetClip();
            if (c != null && (x + w <= c[0] || x >= c[0] + c[2] || y + h <= c[1] || y >= c[1] + c[3]))
                return;
            texts_.Add(new Text { text_ = s, x_ = x, y_ = y, color_ = color_ });
        }

        public void DrawStringBold(string s, float x, float y, int colBold, int anchor) { DrawString(s, x, y, anchor); }
        public void FillRect(float x, float y, float w, float h) { }
        public void DrawRect2(float x, float y, float w, float h) { }
        public void DrawImage(Image image, int x, int y, int sx, int sy, int sw, int sh) { }
        public void DrawScaledImage(Image image, float x, float y, float w, float h, int sx, int sy, int sw, int sh) { }
    }

    public class Seb
    {
        // A blank sprite record: image -1 is an empty layer.
        private static readonly int[] BLANK = { 0, -1, 0, 0, 0, 0, 0, 0, 0, 0 };
        private readonly ResourceManager manager_;

        public Seb(ResourceManager manager) { manager_ = manager; }

        public ResourceManager GetManager() { return manager_; }
        public int GetMaxFrame() { return 1; }
        public int[] GetBoundingRect(int frame = default) { return new int[4]; }
        public int[] GetSprite(int frame, int lay) { return (int[])BLANK.Clone(); }
        // The shadow layer and four body layers, all empty.
        public int[][] GetSprites(int frame) { return new[] { GetSprite(frame, 0), GetSprite(frame, 1), GetSprite(frame, 2), GetSprite(frame, 3), GetSprite(frame, 4) }; }
        public void Frame() { }
        // How often this sprite was drawn, so a test can see a mark that is only a sprite.
        public int drawn_;
        public void Draw(Graphics g, float x, float y, Image[] img, int frame) { drawn_++; }
        public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int lay) { drawn_++; }
    }

    public class ResourceManager
    {
        public readonly Seb[] seb;
        public readonly Image[] img;

        public ResourceManager(int size = 512)
        {
            seb = new Seb[size];
            img = new Image[size];
            for (int i = 0; i < size; i++)
            {
                seb[i] = new Seb(this);
                img[i] = new Image();
            }
        }

        public void DrawSeb(Graphics g, float x, float y, int index) { seb[index].Draw(g, x, y, img, 0); }
    }

    public static class TextLayout
    {
        private static readonly Regex TAG = new Regex("</?[a-z]+(=[^>]*)?>");

        // Draws tagged text line by line inside the box, placed by the anchor (2 h-centre, 4 right, 32 v-centre); the tags
        // (<co=r,g,b>...) only colour text, so they are dropped.
        public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color = default, int p7 = default, int anchor = default)
        {
            if (text == null)
                return;
            string[] lines = TAG.Replace(text, "").Split('\n');
            float left = (anchor & 2) != 0 ? x + w / 2 : (anchor & 4) != 0 ? x + w : x;
            float top = (anchor & 32) != 0 ? y + (h - lines.Length * 14) / 2 : y;
            for (int i = 0; i < lines.Length; i++)
                g.DrawString(lines[i], left, top + i * 14, anchor & 6);
        }

        // Text placed at a point by the anchor.
        public static void Draw(Graphics g, string text, float x, float y, int color, int anchor) { Draw(g, text, x, y, 0, 0, color, 0, anchor); }
    }

    public class Canvas
    {
        public const int KEY_LEFT = 1 << 16, KEY_UP = 1 << 17, KEY_RIGHT = 1 << 18, KEY_DOWN = 1 << 19, KEY_OK = 1 << 20;
        public const int KEY_SOFT1 = 1 << 21, KEY_SOFT2 = 1 << 22;
        private const int REPEAT_DELAY = 8, REPEAT_STEP = 3;

        private int held_, prevHeld_, pulse_, repeat_, extra_;
        private int heldFrames_;
        public readonly string[] softLabels_ = new string[4];
        public static readonly List<string> openedUrls_ = new List<string>();

        // Called once a frame with the keys held now; a tap's key goes in with Press().
        public void UpdateKeys(int held)
        {
            prevHeld_ = held_;
            held_ = held;
            heldFrames_ = held_ != 0 && held_ == prevHeld_ ? heldFrames_ + 1 : 0;
            pulse_ = (held_ & ~prevHeld_) | extra_;
            repeat_ = pulse_;
            if (heldFrames_ >= REPEAT_DELAY && (heldFrames_ - REPEAT_DELAY) % REPEAT_STEP == 0)
                repeat_ |= held_;
            extra_ = 0;
        }

        // A key pulse for the next frame only (taps that stand for a key).
        public void Press(int bits) { extra_ |= bits; }

        public void AddPulse(int bits)
        {
            pulse_ |= bits;
            repeat_ |= bits;
        }

        public bool CheckKeyPulse(int bits) { return (pulse_ & bits) != 0; }
        public bool CheckKeyRepeat(int bits) { return (repeat_ & bits) != 0; }
        public bool CheckKeyState(int bits) { return (held_ & bits) != 0; }

        public void SetSoftLabel(int index, string label) { softLabels_[index] = label; }
        public void UpdateSoftLabel() { }

        // Stand-in for the system browser: the address is only recorded.
        public static void OpenBrowser(string url) { openedUrls_.Add(url); }
    }
}
