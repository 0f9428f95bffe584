// Replacement for the maker's touch layer (kairo.unity.surface): a registry of the touch regions drawn this frame that turns a tap into the region's id.
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.surface
{
    public class TouchOption
    {
        public int flag_;
        public int extend_;
        public int[] margin_ = new int[4];
        public bool drag_;

        public static TouchOption Create() { return new TouchOption(); }
        public static TouchOption Drag(int dx, int dy) { return new TouchOption { drag_ = true }; }
        public TouchOption Flag(int f) { flag_ = f; return this; }
        // The touch reaches this far beyond the region on the left, right, top and bottom.
        public TouchOption Margin(int l, int r, int t, int b) { margin_ = new[] { l, r, t, b }; return this; }
        public TouchOption ExtendValues(int v) { extend_ = v; return this; }
    }

    public class GameView
    {
        public class Region
        {
            public int kind_, x_, y_, w_, h_, id_;
            public TouchOption option_;
            // The area a tap reaches {x, y, w, h}: the region and its margins.
            public int[] Area()
            {
                int[] m = option_ != null ? option_.margin_ : new int[4];
                return new[] { x_ - m[0], y_ - m[2], w_ + m[0] + m[1], h_ + m[2] + m[3] };
            }
            public bool Hit(int x, int y)
            {
                int[] a = Area();
                return x >= a[0] && y >= a[1] && x < a[0] + a[2] && y < a[1] + a[3];
            }
            public override string ToString()
            {
                int[] a = Area();
                return string.Format("{0},{1} {2}x{3} id=0x{4:X}", a[0], a[1], a[2], a[3], id_);
            }
        }

        public const int WIDTH = 240;
        private static GameView current_;
        public readonly List<Region> regions_ = new List<Region>();
        private readonly List<Region> building_ = new List<Region>();
        private readonly Queue<Region> taps_ = new Queue<Region>();
        private Region firstTouch_;

        public GameView() { current_ = this; }

        public static GameView GetInstance() { return current_; }

        public int GetGameWidth() { return WIDTH; }

        // Starts a frame's drawing: the regions drawn from now on replace the last frame's.
        public void BeginFrame() { building_.Clear(); }

        public void EndFrame()
        {
            regions_.Clear();
            regions_.AddRange(building_);
            firstTouch_ = null;
        }

        private static void Add(Graphics g, int kind, int x, int y, int w, int h, int id, TouchOption option)
        {
            if (current_ == null)
                return;
            float[] c = g != null ? g.GetClip() : null;
            if (c != null)
            {
                int l = System.Math.Max(x, (int)c[0]), t = System.Math.Max(y, (int)c[1]);
                int r = System.Math.Min(x + w, (int)(c[0] + c[2])), b = System.Math.Min(y + h, (int)(c[1] + c[3]));
                if (r <= l || b <= t)
                    return;
                x = l; y = t; w = r - l; h = b - t;
            }
            current_.building_.Add(new Region { kind_ = kind, x_ = x, y_ = y, w_ = w, h_ = h, id_ = id, option_ = option });
        }

        // kind 2: the whole screen is one touch that stands for ok.
        public static void AddTouch(int kind) { Add(null, kind, -1000, -1000, 3000, 3000, kind, null); }

        public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int id, TouchOption option = default)
        {
            Add(g, kind, x, y, w, h, id, option);
        }

        public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int id, TouchOption option)
        {
            int[] r = seb.GetBoundingRect(frame);
            Add(g, kind, x + r[0], y + r[1], r[2], r[3], id, option);
        }

        // A tap: the smallest region under the point takes it (a control inside a row, as the item counts' - and + are),
        // the last drawn (the topmost) among equals. Returns its id, or -1.
        public int Tap(int x, int y)
        {
            Region hit = null;
            long size = long.MaxValue;
            for (int i = regions_.Count - 1; i >= 0; i--)
            {
                Region r = regions_[i];
                int[] a = r.Area();
                if ((r.option_ == null || !r.option_.drag_) && r.Hit(x, y) && (long)a[2] * a[3] < size)
                {
                    hit = r;
                    size = (long)a[2] * a[3];
                }
            }
            if (hit == null)
                return -1;
            taps_.Enqueue(hit);
            firstTouch_ = hit;
            return hit.id_;
        }

        public Region PopTap() { return taps_.Count > 0 ? taps_.Dequeue() : null; }

        public bool CheckFirstTouch(int kind) { return firstTouch_ != null && firstTouch_.kind_ == kind; }
    }
}
