// The host's part: plays the Unity player that can't run here. It reads commands from stdin, one a line,
// hands keys and touches to the canvas and view, and runs the game's frames.
using System;
using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.ui;
using form;
using main;
using surface;

namespace example
{
    public class Program
    {
        public static readonly Dictionary<string, int> KEYS = new Dictionary<string, int>
        {
            {"up", MyCanvas.VK_UP}, {"down", MyCanvas.VK_DOWN}, {"left", MyCanvas.VK_LEFT}, {"right", MyCanvas.VK_RIGHT},
            {"select", MyCanvas.VK_CENTER}, {"soft1", MyCanvas.VK_SOFT1}, {"soft2", MyCanvas.VK_SOFT2}, {"debug", 1}
        };

        public const int DRAG_STEP = 8;

        private MyApplication app_;

        public Program(MyApplication app)
        {
            this.app_ = app;
        }

        public static void Main(string[] args)
        {
            kairo.common.cfg.Config.DEBUG_CMD = Array.IndexOf(args, "--debug") >= 0;
            Program program = new Program(new MyApplication());
            string line;
            while ((line = Console.ReadLine()) != null && program.Run(line))
            {
            }
        }

        public bool Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!this.app_.RunFrame())
                {
                    return false;
                }
            }
            return FormManager.GetInstance().GetTopForm() != null;
        }

        public bool Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int[] numbers = Array.ConvertAll(words, word => int.TryParse(word, out int value) ? value : 0);
            GameView view = GameView.GetInstance();
            switch (words.Length > 0 ? words[0] : string.Empty)
            {
                case "frames" when words.Length > 1:
                    return this.Frames(numbers[1]);
                case "tap" when words.Length > 2:
                    view.TouchDown(numbers[1], numbers[2]);
                    view.TouchUp(numbers[1], numbers[2]);
                    break;
                case "drag" when words.Length > 4:
                    int steps = Math.Max(1, Math.Max(Math.Abs(numbers[3] - numbers[1]), Math.Abs(numbers[4] - numbers[2])) / DRAG_STEP);
                    view.TouchDown(numbers[1], numbers[2]);
                    for (int i = 1; i <= steps; i++)
                    {
                        view.TouchMove(numbers[1] + (numbers[3] - numbers[1]) * i / steps, numbers[2] + (numbers[4] - numbers[2]) * i / steps);
                        if (!this.Frames(1))
                        {
                            return false;
                        }
                    }
                    view.TouchUp(numbers[3], numbers[4]);
                    break;
                case "pinch" when words.Length > 1:
                    view.Pinch(numbers[1]);
                    break;
                case "key" when words.Length > 1:
                    Canvas.GetInstance().PressKey(KEYS.TryGetValue(words[1], out int key) ? key : numbers[1]);
                    break;
                case "screen":
                    Console.WriteLine(this.app_.GetScreen().GetText());
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("commands: frames N, tap X Y, drag X1 Y1 X2 Y2, pinch D, key NAME, screen, quit");
                    break;
            }
            return true;
        }
    }
}
