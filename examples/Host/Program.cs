// The engine's part: starts the game and feeds it commands from standard input (see README).
using System;
using kairo.unity.surface;
using kairo.unity.ui;
using main;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            GameMain game = new GameMain();
            game.Start();
            game.Update();
            Print(game);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0)
                    continue;
                string arg = w.Length > 1 ? w[1] : "";
                switch (w[0])
                {
                    case "quit":
                        return;
                    case "frames":
                        for (int i = int.Parse(arg); i > 0; i--)
                            Frame(game);
                        break;
                    case "tap":
                        string[] xy = arg.Split(' ');
                        game.view_.Tap(int.Parse(xy[0]), int.Parse(xy[1]));
                        Step(game);
                        break;
                    case "key":
                        int k = Array.IndexOf(new[] { "left", "up", "right", "down", "ok", "soft1", "soft2" }, arg);
                        if (k < 0)
                        {
                            Console.WriteLine("keys: left up right down ok soft1 soft2");
                            continue;
                        }
                        // The store's purchase sheet is the platform's: any key dismisses it (unpaid).
                        if (game.formMan_.Top() is system.form.BillingForm billing)
                            billing.Close();
                        else
                            game.canvas_.Press(1 << (16 + k));
                        Step(game);
                        break;
                    case "text":
                        if (!system.panel.InputPanel.Answer(arg))
                            Console.WriteLine("no text input is open");
                        Step(game);
                        break;
                    case "screen":
                        break;
                    default:
                        Console.WriteLine("commands: frames N, tap X Y, key NAME, text WORDS, screen, quit");
                        continue;
                }
                Print(game);
                if (game.formMan_.Top() == null)
                {
                    Console.WriteLine("the game has ended");
                    return;
                }
            }
        }

        // One frame for the input, then frames until the top form has stayed the same for 15 frames, so a menu
        // pick (acted on 10 frames later, 11 in a menu used before) has opened its screen and a parent has read its
        // closed child's answer before the next input arrives (at 20 frames a second nobody is that quick).
        private static void Step(GameMain game)
        {
            object top = null;
            for (int i = 0, same = 0; i < 60 && same < 15; i++)
            {
                same = game.formMan_.Top() == top ? same + 1 : 0;
                top = game.formMan_.Top();
                Frame(game);
            }
        }

        // A frame at the engine's 20 frames a second, so the game's worker threads (server requests) keep up.
        private static void Frame(GameMain game)
        {
            System.Threading.Thread.Sleep(50);
            game.Update();
        }

        // The strings drawn in the last frame and the touch regions, then the soft labels.
        private static void Print(GameMain game)
        {
            Console.WriteLine("--- screen");
            foreach (Graphics.Text t in game.g_.texts_)
                Console.WriteLine("  " + t);
            foreach (GameView.Region r in game.view_.regions_)
                Console.WriteLine("  touch " + r);
            Console.WriteLine("  soft1=" + game.canvas_.softLabels_[0] + " soft2=" + game.canvas_.softLabels_[1]);
            if (system.panel.InputPanel.open_ != null)
                Console.WriteLine("  a text input is open (answer with: text WORDS)");
        }
    }
}
