using System;
using System.IO;
using main;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    // Starts the game as the example host does and plays it with the host's own commands.
    public class Play
    {
        public MyApplication app_;

        public example.Program host_;

        public StringWriter out_ = new StringWriter();

        public Play(bool debug = false)
        {
            kairo.common.cfg.Config.DEBUG_CMD = debug;
            game.GameUtil.random_ = new Random(1);
            Console.SetOut(this.out_);
            this.app_ = new MyApplication();
            this.host_ = new example.Program(this.app_);
            this.Run("frames 1", "key select", "frames 2");
        }

        public AppData apdat_
        {
            get { return AppData.GetInstance(); }
        }

        public game.UserData udat_
        {
            get { return game.UserData.GetInstance(); }
        }

        public Play Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                this.host_.Run(line);
            }
            return this;
        }

        public string Screen()
        {
            return this.app_.GetScreen().GetText();
        }
    }
}
